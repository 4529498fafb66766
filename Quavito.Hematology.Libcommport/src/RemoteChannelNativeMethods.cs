/*
 * Declares the native entry points of a remote-channel library and the structs passed to them, all
 * with the Cdecl calling convention, ANSI strings and sequential layout packed to 4 bytes.
 * IvdRemoteChannelOpen returns an IntPtr. The other channel calls take an IntPtr center or handle
 * as their first argument, and IvdRemoteChannelClose takes that pointer last. Commands go out as
 * structs passed by ref. Query calls also take an ack struct by ref for the native side to fill.
 * Incoming data arrives through registered Cdecl callbacks as RemoteData or GroupStatData, whose
 * BinaryElement refers to a buffer by pointer and length. String fields are stored as fixed-size
 * byte arrays whose sizes come from the constants at the end of the class.
 */
namespace Quavito.Hematology.Libcommport
{
    using System;
    using System.Globalization;
    using System.Runtime.InteropServices;

    public class RemoteChannelNativeMethods : CommportGenericNativeDefine
    {
        /// <summary>
        /// The private constructor stops instances being created, so callers use only the static
        /// members and nested types.
        /// </summary>
        private RemoteChannelNativeMethods()
        {
        }

        /// <summary>
        /// The path is marshalled as an ANSI string. ExactSpelling means the runtime looks up this
        /// exact export name and does not try A or W suffixed names.
        /// </summary>
        [DllImport(DllName, EntryPoint = "RemoteCenterInitializeDefaultTrace", ExactSpelling = true,
            CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int RemoteCenterInitializeDefaultTrace(string path);

        /// <summary>
        /// The runtime turns the delegate into a native function pointer. The caller must keep the
        /// delegate object referenced for as long as the channel can call it, because a collected
        /// delegate leaves the native side holding a dead pointer.
        /// </summary>
        [DllImport(DllName, EntryPoint = "IvdRemoteChannelOpen", ExactSpelling = true,
            CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr IvdRemoteChannelOpen(AutoExamChannelNativeMethods.CallbackHandleNetChangedMsg callback);

        [DllImport(DllName, EntryPoint = "IvdRemoteChannelClose", ExactSpelling = true,
            CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void IvdRemoteChannelClose(IntPtr pstCenter);

        [DllImport(DllName, EntryPoint = "GetRemoteChannelNetState", ExactSpelling = true,
            CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern NetState GetRemoteChannelNetState(IntPtr handle);

        /// <summary>
        /// As with the open callback, the delegate passed here must stay referenced by managed code
        /// for as long as the native side may invoke it.
        /// </summary>
        [DllImport(DllName, EntryPoint = "RemoteChannelRegisterETargetArrived", ExactSpelling = true,
            CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RemoteChannelRegisterETargetArrived(
            IntPtr pstCenter, CallbackNotifyETargetArrived callback);
        [DllImport(DllName, EntryPoint = "RemoteChannelRegisterGroupStatArrived", ExactSpelling = true,
            CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern void RemoteChannelRegisterGroupStatArrived(
            IntPtr pstCenter, CallbackNotifyGroupStatArrived callback);

        /// <summary>
        /// The command is passed by ref, so its BinaryElement goes across as a pointer to the
        /// struct. The pointed-to buffer must stay valid for the duration of the call.
        /// </summary>
        [DllImport(DllName, EntryPoint = "RemoteCenterTransferCommand", ExactSpelling = true,
            CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int RemoteCenterTransferCommand(
            IntPtr pstCenter, ref RemoteData command);

        /// <summary>
        /// The cmd struct carries the request in. The native side fills the ack struct, and the
        /// marshaller copies it back because both are ref. The int result is returned unchanged.
        /// </summary>
        [DllImport(DllName, EntryPoint = "IvdQueryTarget", ExactSpelling = true,
            CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int IvdQueryTarget(IntPtr pstCenter, ref CmdQueryTarget cmd, ref AckCommon ack);

        [DllImport(DllName, EntryPoint = "IvdTransferRemoteData", ExactSpelling = true,
            CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int IvdTransferRemoteData(IntPtr pstCenter, ref CommData data);

        [DllImport(DllName, EntryPoint = "IvdQueryLabGroup", ExactSpelling = true,
            CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int IvdQueryLabGroup(IntPtr pstCenter, ref CmdQueryGroup cmd, ref AckLabGroup ack);

        [DllImport(DllName, EntryPoint = "IvdQueryGroupSDI", ExactSpelling = true,
            CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int IvdQueryGroupSDI(IntPtr pstCenter, ref CmdQuerySdi cmd, ref AckCommon ack);

        [DllImport(DllName, EntryPoint = "IvdQueryGroupPI", ExactSpelling = true,
            CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int IvdQueryGroupPI(IntPtr pstCenter, ref CmdQueryPi cmd, ref AckCommon ack);

        [DllImport(DllName, EntryPoint = "IvdPollGroupSDI", ExactSpelling = true,
            CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int IvdPollGroupSDI(IntPtr pstCenter, ref CmdPollSdi cmd, ref AckCommon ack);

        /// <summary>
        /// With Pack = 4 on a 64-bit process, this is 4 bytes of id, 64 bytes of topic and a
        /// 16-byte BinaryElement, 84 bytes in all. The native definition must match field for
        /// field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
        public struct CommData
        {
            [MarshalAs(UnmanagedType.I4)]
            private Int32 id;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxTopicLength)]
            private Byte[] topic;
            [MarshalAs(UnmanagedType.Struct)]
            private BinaryElement data;

            /// <summary>
            /// default(CommData) would leave topic null. Empty allocates the full MaxTopicLength
            /// buffer and sets id to -1.
            /// </summary>
            public static CommData Empty
            {
                get
                {
                    return new CommData
                    {
                        id = -1,
                        topic = new Byte[MaxTopicLength],
                        data = BinaryElement.Empty,
                    };
                }
            }

            public Int32 ID
            {
                get { return id; }
                set { id = value; }
            }

            /// <summary>
            /// The getter and setter convert through the inherited GetString and GetBytes helpers,
            /// which are sized to MaxTopicLength, so the struct always carries the fixed-size array
            /// that ByValArray expects.
            /// </summary>
            public String Topic
            {
                get { return GetString(topic); }
                set { topic = GetBytes(value, MaxTopicLength); }
            }

            public BinaryElement Data
            {
                get { return data; }
                set { data = value; }
            }
        }

        /// <summary>
        /// The layout is two Int32 fields then a pointer. Under Pack = 4 that is 16 bytes on 64-bit
        /// and 12 on 32-bit, with no padding. length counts bytes, since the typed getters divide
        /// it by element size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
        public struct BinaryElement
        {
            [MarshalAs(UnmanagedType.I4)]
            private Int32 length;
            [MarshalAs(UnmanagedType.I4)]
            private Int32 metalength;
            private IntPtr binarydata;

            public static BinaryElement Empty
            {
                get
                {
                    return new BinaryElement
                    {
                        length = 0,
                        metalength = 0,
                        binarydata = IntPtr.Zero,
                    };
                }
            }

            /// <summary>
            /// Only 1, 2 or 4 pass. The typed getters below do not consult this, so callers choose
            /// the getter themselves.
            /// </summary>
            public Boolean IsMetaLengthValid
            {
                get { return (MetaLength == 1) || (MetaLength == 2) || (MetaLength == 4); }
            }
            public Int32 Length { get { return length; } }

            public Int32 MetaLength { get { return metalength; } }
            public IntPtr DataPtr { get { return binarydata; } }
            /// <summary>
            /// HasData needs both a non-zero pointer and a positive length. For example, length 8
            /// with a zero pointer gives false.
            /// </summary>
            public Boolean HasData
            {
                get { return (binarydata != IntPtr.Zero) && (length > 0); }
            }

            public override String ToString()
            {
                return String.Format("CtrGraph(Len = {0}, MetaLength = {1}, UnsafePtr = {2}, HasData = {3})",
                    Length, MetaLength, DataPtr, HasData);
            }

            /// <summary>
            /// GetBytes copies length bytes out of the native buffer into a new managed array. A
            /// zero or negative length, or a zero pointer, yields an empty array instead of
            /// touching memory.
            /// </summary>
            public Byte[] GetBytes()
            {
                if (length <= 0 || binarydata == IntPtr.Zero)
                {
                    return new Byte[0];
                }
                else
                {
                    Byte[] array = new Byte[length];
                    Marshal.Copy(binarydata, array, 0, array.Length);
                    return array;
                }
            }

            /// <summary>
            /// The element count is length divided by 2, rounded down. For example, length 10 gives
            /// 5 shorts, and length 7 gives 3 shorts with the last byte not copied.
            /// </summary>
            public Int16[] GetShortArray()
            {
                if (length <= 0 || binarydata == IntPtr.Zero)
                {
                    return new Int16[0];
                }
                else
                {
                    Int16[] array = new Int16[length / sizeof(Int16)];
                    Marshal.Copy(binarydata, array, 0, array.Length);
                    return array;
                }
            }

            /// <summary>
            /// The count is length divided by 4, rounded down. For example, length 16 gives 4
            /// floats, and length 6 gives 1 float. GetIntArray below uses the same rule.
            /// </summary>
            public Single[] GetFloatArray()
            {
                if (length <= 0 || binarydata == IntPtr.Zero)
                {
                    return new Single[0];
                }
                else
                {
                    Single[] array = new Single[length / sizeof(Single)];
                    Marshal.Copy(binarydata, array, 0, array.Length);
                    return array;
                }
            }

            public Int32[] GetIntArray()
            {
                if (length <= 0 || binarydata == IntPtr.Zero)
                {
                    return new Int32[0];
                }
                else
                {
                    Int32[] array = new Int32[length / sizeof(Int32)];
                    Marshal.Copy(binarydata, array, 0, array.Length);
                    return array;
                }
            }

            /// <summary>
            /// Set stores the three values as given, without checking them. Because BinaryElement
            /// is a struct, calling Set on the value returned by a Data getter changes only that
            /// copy. Read the value, call Set on it, then assign it back through the setter.
            /// </summary>
            public void Set(Int32 metalen, Int32 len, IntPtr data)
            {
                this.metalength = metalen;
                this.length = len;
                this.binarydata = data;
            }
        }

        /// <summary>
        /// RemoteData wraps a single BinaryElement, so it has the same native layout as one. It is
        /// the type passed to RemoteCenterTransferCommand and to the target-arrived callback.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
        public struct RemoteData
        {
            [MarshalAs(UnmanagedType.Struct)]
            private BinaryElement data;
            public static RemoteData Empty
            {
                get
                {
                    return new RemoteData
                    {
                        data = BinaryElement.Empty,
                    };
                }
            }

            public BinaryElement Data
            {
                get { return data; }
                set { data = value; }
            }
        }

        /// <summary>
        /// isAbroad is marshalled as a 4-byte integer, so the CommonValue numeric value is what the
        /// native side sees.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
        public struct CmdQueryTarget
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxLotNoLength)]
            private Byte[] lotNo;
            [MarshalAs(UnmanagedType.I4)]
            private CommonValue isAbroad;

            public static CmdQueryTarget Empty
            {
                get { return new CmdQueryTarget { LotNo = String.Empty, isAbroad = CommonValue.COMMONVALUE_NO }; }
            }
            public String LotNo
            {
                get { return GetString(lotNo); }
                set { lotNo = GetBytes(value, MaxLotNoLength); }
            }
            public CommonValue IsAbroad
            {
                get { return isAbroad; }
                set { isAbroad = value; }
            }

            public override string ToString()
            {
                return String.Format(CultureInfo.CurrentCulture, "CmdQueryTarget(LotNo={0} isAbroad ={1})"
                    , LotNo, isAbroad);
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
        public struct CmdQueryGroup
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = RemoteChannelNativeMethods.MaxSerialLength)]
            private Byte[] serial; //受试者流水号

            /// <summary>
            /// Setting Serial through the property allocates the fixed-size buffer. A default
            /// CmdQueryGroup would instead carry a null array.
            /// </summary>
            public static CmdQueryGroup Empty
            {
                get { return new CmdQueryGroup { Serial = String.Empty }; }
            }
            public String Serial
            {
                get { return GetString(serial); }
                set { serial = GetBytes(value, MaxSerialLength); }
            }

            public override string ToString()
            {
                return String.Format(CultureInfo.CurrentCulture, "CmdQueryGroup(Serial={0})"
                    , Serial);
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
        public struct CmdQuerySdi
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxSerialLength)]
            private Byte[] serial; //受试者流水号
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxLotNoLength)]
            private Byte[] lotNo; //试剂批号
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxIdentifyLength)]
            private Byte[] groupId; // 经验小组ID

            /// <summary>
            /// Empty sets all three string fields through their properties, so each buffer is
            /// allocated at its declared SizeConst.
            /// </summary>
            public static CmdQuerySdi Empty
            {
                get { return new CmdQuerySdi { Serial = String.Empty, LotNo = String.Empty, GroupIdentify = String.Empty }; }
            }
            public String Serial
            {
                get { return GetString(serial); }
                set { serial = GetBytes(value, MaxSerialLength); }
            }
            public String LotNo
            {
                get { return GetString(lotNo); }
                set { lotNo = GetBytes(value, MaxLotNoLength); }
            }
            public String GroupIdentify
            {
                get { return GetString(groupId); }
                set { groupId = GetBytes(value, MaxIdentifyLength); }
            }

            public override string ToString()
            {
                return String.Format(CultureInfo.CurrentCulture, "CmdQuerySdi(Serial={0},LotNo={1},GroupID={2})"
                    , Serial, LotNo, GroupIdentify);
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
        public struct CmdQueryPi
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxSerialLength)]
            private Byte[] serial; //受试者流水号
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxIdentifyLength)]
            private Byte[] groupId; // 经验小组ID
            [MarshalAs(UnmanagedType.I4)]
            private QualityControlLevel level; // 量控等级

            /// <summary>
            /// Empty defaults Level to HIGH, which is numeric 0 when marshalled as I4.
            /// </summary>
            public static CmdQueryPi Empty
            {
                get
                {
                    return new CmdQueryPi { Serial = String.Empty, GroupIdentify = String.Empty,
                        Level = RemoteChannelNativeMethods.QualityControlLevel.HIGH };
                }
            }
            public String Serial
            {
                get { return GetString(serial); }
                set { serial = GetBytes(value, MaxSerialLength); }
            }
            public String GroupIdentify
            {
                get { return GetString(groupId); }
                set { groupId = GetBytes(value, MaxIdentifyLength); }
            }
            public QualityControlLevel Level
            {
                get { return this.level; }
                set { this.level = value; }
            }

            public override string ToString()
            {
                return String.Format(CultureInfo.CurrentCulture, "CmdQueryPi(Serial={0},Level={1},GroupID={2})"
                    , Serial, Level, GroupIdentify);
            }
        }

        /// <summary>
        /// The values are implicit, so HIGH is 0, MIDDLE is 1 and LOW is 2. Reordering the members
        /// changes the integers sent to the native side.
        /// </summary>
        public enum QualityControlLevel
        {
            HIGH,
            MIDDLE,
            LOW,
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
        public struct CmdPollSdi
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxSerialLength)]
            private Byte[] serial; //受试者流水号
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxLotNoLength)]
            private Byte[] lotNo; //试剂批号
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxIdentifyLength)]
            private Byte[] revision;  // 版本号    

            /// <summary>
            /// Revision is sized by MaxIdentifyLength, the same width as the group identifiers in
            /// the other commands.
            /// </summary>
            public static CmdPollSdi Empty
            {
                get { return new CmdPollSdi { Serial = String.Empty, LotNo = String.Empty, Revision = String.Empty }; }
            }
            public String Serial
            {
                get { return GetString(serial); }
                set { serial = GetBytes(value, MaxSerialLength); }
            }
            public String LotNo
            {
                get { return GetString(lotNo); }
                set { lotNo = GetBytes(value, MaxLotNoLength); }
            }
            public String Revision
            {
                get { return GetString(revision); }
                set { revision = GetBytes(value, MaxIdentifyLength); }
            }

            public override string ToString()
            {
                return String.Format(CultureInfo.CurrentCulture, "CmdPollSdi(Serial={0},LotNo={1},Revision={2})"
                    , Serial, LotNo, Revision);
            }
        }

        /// <summary>
        /// LabGroup holds a 128-byte name and a 64-byte identifier, 192 bytes per entry.
        /// AckLabGroup embeds three of them inline.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
        public struct LabGroup
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxGroupNameLength)]
            private Byte[] name;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxIdentifyLength)]
            private Byte[] identify;

            public static LabGroup Empty
            {
                get { return new LabGroup { GroupName = String.Empty, Identify = String.Empty }; }
            }
            public String GroupName
            {
                get { return GetString(name); }
                set { name = GetBytes(value, MaxGroupNameLength); }
            }
            public String Identify
            {
                get { return GetString(identify); }
                set { identify = GetBytes(value, MaxIdentifyLength); }
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
        public struct AckLabGroup
        {
            /// <summary>
            /// The three LabGroup structs sit inline in the ack, not behind a pointer, so the
            /// native side writes them directly into this block. Three equals MaxGroupCount.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            private LabGroup[] groups;

            public static AckLabGroup Empty
            {
                get { return new AckLabGroup { groups = new LabGroup[3] }; }
            }
            /// <summary>
            /// The getter returns the internal array itself, so edits to it change this struct. The
            /// setter always allocates three slots and copies at most three entries. Five groups
            /// keep the first three, and one group leaves the other two as default LabGroup values
            /// with null buffers.
            /// </summary>
            public LabGroup[] Groups
            {
                get { return this.groups; }
                set { this.groups = new LabGroup[3];
                Array.Copy(value, this.groups, Math.Min(value.Length, this.groups.Length)); }
            }
        }

        /// <summary>
        /// Both callbacks receive the center pointer and a ref to a struct owned by the native
        /// caller. They are Cdecl to match the registration functions.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackNotifyETargetArrived(IntPtr center, ref RemoteData data);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackNotifyGroupStatArrived(IntPtr center, ref GroupStatData data);

        /// <summary>
        /// stat is marshalled as a 4-byte integer ahead of the BinaryElement, which tells the
        /// handler how to read the payload. Empty uses SDI, numeric 0.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
        public struct GroupStatData
        {
            [MarshalAs(UnmanagedType.I4)]
            private GroupStatType stat;
            [MarshalAs(UnmanagedType.Struct)]
            private BinaryElement data;

            public static GroupStatData Empty
            {
                get
                {
                    return new GroupStatData
                    {
                        data = BinaryElement.Empty,
                        stat = RemoteChannelNativeMethods.GroupStatType.SDI,
                    };
                }
            }

            public GroupStatType Stat
            {
                get { return stat; }
                set { stat = value; }
            }

            public BinaryElement Data
            {
                get { return data; }
                set { data = value; }
            }
        }

        /// <summary>
        /// The values are implicit, so SDI is 0 and PI is 1, and reordering them changes the
        /// integers exchanged with the native side.
        /// </summary>
        public enum GroupStatType  
        {
            SDI,
            PI,
        }

        /// <summary>
        /// These sizes are used as SizeConst in the struct layouts and as lengths for GetBytes.
        /// Changing any of them changes struct sizes and must match the native headers.
        /// </summary>
        public const Int32 MaxTopicLength = 64, MaxSerialLength = 64, MaxLotNoLength = 32,
            MaxProtocolLength = 32, MaxGroupCount = 3,
            MaxIdentifyLength = 64, MaxGroupNameLength = 128;
        /// <summary>
        /// The runtime loads this library through its normal DLL search on the first call to any of
        /// the imports above.
        /// </summary>
        const String DllName = "remotechannelinterface.dll";
    }

}
