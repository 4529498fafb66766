/*
 * Declares the managed side of a native IP-detection library: constants, an enum of device types,
 * fixed-layout structs that mirror native buffers, and P/Invoke entry points. Each struct keeps
 * its arrays private and pads them through property setters to the SizeConst lengths the
 * marshaller expects. Empty builds an instance whose arrays already have those lengths. The public
 * DetectIvdIPInfo wrapper hands the native scan an unmanaged IvdInfo buffer, reads it back, and
 * keeps only nodes whose type IsDetectIpTypeValid accepts. The service calls start with
 * IvdDetectIpServiceInit, whose handle then goes to IvdDetectIpServiceReplyIpInfo and finally
 * IvdDetectIpServiceUninit.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Libcommport
{
    /// <summary>
    /// Translated DetectIPInterface.h from Quavito.Hematology.Libcommport.Cpp project to C#
    /// </summary>
    public class IPDetectNativeMethods : CommportGenericNativeDefine
    {
        /// <summary>
        /// Every DllImport in this class binds to this library name, so renaming the native binary
        /// means changing only this constant.
        /// </summary>
        public const string DllName = "DetectIPInterface.dll";

#region Constants
#region DETECTIP_LIB
        /// <summary>
        /// Byte length of every IP address field, used both as SizeConst and as the padding length
        /// passed to GetBytes, so changing it changes the native struct layout.
        /// </summary>
        public const int            MAX_IP_STR_LENGTH           = 32;

        /// <summary>
        /// Byte length of the serial number and node identifier fields; changing it changes the
        /// native layout in the same way as the IP length above.
        /// </summary>
        public const int            MAX_HOSTSERIALNO_LENGTH     = 64;

        /// <summary>
        /// Number of node slots in IvdInfo; the Ivdinfo setter always pads to this count.
        /// </summary>
        public const int            MAX_IVD_NODE_COUNT          = 64;

        /// <summary>
        /// Number of IVD slots and port slots in each NodeIvdInfo; both array setters pad to this
        /// count.
        /// </summary>
        public const int            MAX_IVD_COUNT_PER_CAL       = 16;

        /// <summary>
        /// DATATRANS_PORT equals the default documented for the port parameter of
        /// IvdDetectIpServiceInit.
        /// </summary>
        public const int            DATATRANS_PORT              = 60001;
        public const int            CONTROL_PORT                = 60002;
        public const int            REEXAM_PORT                 = 60003;
        public const int            EQC_PORT                    = 60004;

        public const int            TCP_DATA_CHANNEL_PORT       = 10800;
        public const int            TCP_DATA_CHANNEL_CTRL_PORT  = 10900;

        /// <summary>
        /// Hop count written into DetectIpInfo.Empty.
        /// </summary>
        public const int            DEATULT_HOP_COUNT           = 0;

        /// <summary>
        /// detect_ip_type_e
        /// </summary>
        public enum DetectIPType : int
        {
            /// <summary>
            /// Lower bound marker, rejected by IsDetectIpTypeValid; because it is 0 it is also the
            /// type of any zero-filled or default slot, which is how unused slots get filtered out.
            /// </summary>
            DETECT_IP_TYPE_FRIST           =0,
            DETECT_IP_TYPE_TRANS	       =1,
            DETECT_IP_TYPE_LAS_68          =2,
            DETECT_IP_TYPE_LAS_CRP         =3,
            DETECT_IP_TYPE_LAS_CMU         =4,
            DETECT_IP_TYPE_68	           =5,
            DETECT_IP_TYPE_SMEAR	       =6,
            DETECT_IP_TYPE_HBA	           =7,
            DETECT_IP_TYPE_LAS_TRACK       =8,
            DETECT_IP_TYPE_LABEXPERT       =9,
            DETECT_IP_TYPE_COAGU           =10,
            DETECT_IP_TYPE_BLOOD           =11,
            DETECT_IP_TYPE_6000            =12,
            DETECT_IP_TYPE_6000Plus        =13,
            DETECT_IP_TYPE_6100            =14,
            DETECT_IP_TYPE_6100Plus        =15,
            DETECT_IP_TYPE_6200	           =16,
            DETECT_IP_TYPE_CAL3000         =17,
            DETECT_IP_TYPE_CAL6000         =18,
            DETECT_IP_TYPE_6800Plus        =19,
            DETECT_IP_TYPE_TRANSAGENCY     =20,
            DETECT_IP_TYPE_SCAN            =21,
            DETECT_IP_TYPE_7500            =22, 	
            DETECT_IP_TYPE_7500N           =23,	
            DETECT_IP_TYPE_7500R           =24,	
            DETECT_IP_TYPE_7500NR          =25,	
            DETECT_IP_TYPE_7500CRP         =26,	
            DETECT_IP_TYPE_7500NCRP        =27,	
            DETECT_IP_TYPE_7500RCRP        =28,	
            DETECT_IP_TYPE_7500NRCRP       =29,
            DETECT_IP_TYPE_MC80            =30,
            DETECT_IP_TYPE_MC82            =31,
            DETECT_IP_TYPE_H50             =32,
            DETECT_IP_TYPE_7500BCS         =33,
            DETECT_IP_TYPE_7500NCS         =34,
            DETECT_IP_TYPE_7500RCS         =35,
            DETECT_IP_TYPE_7500NRCS        =36,
            DETECT_IP_TYPE_7300BCRP        =37,
            DETECT_IP_TYPE_7300NCRP        =38,
            DETECT_IP_TYPE_7300RCRP        =39,
            DETECT_IP_TYPE_7300NRCRP       =40,
            DETECT_IP_TYPE_7300NCS         =41,
            DETECT_IP_TYPE_7300NRCS        =42,
            DETECT_IP_TYPE_7600NCS         =43,
            DETECT_IP_TYPE_7600NRCS        =44,
            DETECT_IP_TYPE_BC60R_VET       =45,
            DETECT_IP_TYPE_BC5000_VET      =46,
            DETECT_IP_TYPE_BC75R_VET       =47,
            /// <summary>
            /// Upper bound marker, also rejected; a new device type must go before it with LAST
            /// renumbered, or IsDetectIpTypeValid will reject the new type.
            /// </summary>
            DETECT_IP_TYPE_LAST	           =48
        }
#endregion DETECTIP_LIB
#endregion Constants

#region Structs
#region DETECTIP_LIB
        /// <summary>
        /// Data structure for detect ip service
        /// </summary>
        public struct DetectIpInfo
        {
            /// <summary>
            /// Managed callers get only getters, so instances normally arrive filled by the
            /// marshaller through the request callback; Empty sizes the IP array to
            /// MAX_IP_STR_LENGTH via GetBytes.
            /// </summary>
            public static DetectIpInfo Empty
            {
                get
                {
                    return new DetectIpInfo
                    {
                        ipaddress   = GetBytes( string.Empty, MAX_IP_STR_LENGTH ),
                        hopCount    = DEATULT_HOP_COUNT,
                    };
                }
            }

            /// <summary>
            /// detect server ip address
            /// </summary>
            [MarshalAs( UnmanagedType.ByValArray, SizeConst = MAX_IP_STR_LENGTH )]
            byte[]          ipaddress;
            /// <summary>
            /// C# structs default to sequential layout, so fields are marshalled in declaration
            /// order and the IP bytes must stay before the hop count to match the native struct.
            /// </summary>
            [MarshalAs( UnmanagedType.I4 )]
            int             hopCount;

            public string Ipaddress
            {
                get { return GetString( ipaddress ); }
            }

            public int HopCount
            {
                get { return hopCount; }
            }
        }

        /// <summary>
        /// Native code calls this with a reference to a DetectIpInfo; the delegate instance passed
        /// to IvdDetectIpServiceInit must stay referenced on the managed side for as long as the
        /// service can call it, or the garbage collector may collect it.
        /// </summary>
        [UnmanagedFunctionPointer( CallingConvention.Cdecl )]
        internal delegate void CallbackDetectIpRequestNotify( ref DetectIpInfo pstDetectIpInfo );

        /// <summary>
        /// Buffer filled by AllocatePorts through its ref parameter; start from Empty so the port
        /// array already holds the 64 elements the layout declares.
        /// </summary>
        public struct IvdAllocatedPorts
        {
            public static IvdAllocatedPorts Empty
            {
                get
                {
                    // Assigning a zero-length array through the setter yields 64 zeros, not an
                    // empty array.
                    return new IvdAllocatedPorts { Ports = new int[ 0 ] };
                }
            }

            [MarshalAs( UnmanagedType.ByValArray, SizeConst = 64 )]
            int[] ports;

            public int[] Ports
            {
                get { return ports; }
                set
                {
                    // Always reallocates at 64 and copies the input to the front: a shorter value
                    // leaves trailing zeros, a longer one makes Array.Copy throw
                    // ArgumentException, and null throws ArgumentNullException; the getter returns
                    // the stored array itself.
                    ports       = new int[ 64 ];
                    Array.Copy( value, ports, value.Length );
                }
            }
        };

        /// <summary>
        /// Data structure for ivd alone
        /// </summary>
        public struct SingalIvdInfo
        {
            /// <summary>
            /// Type is DETECT_IP_TYPE_FRIST, so Empty entries never pass IsDetectIpTypeValid and
            /// ValidSingalIvdInfo drops them.
            /// </summary>
            public static SingalIvdInfo Empty
            {
                get
                {
                    return new SingalIvdInfo
                    {
                        Serialno    = string.Empty,
                        Ipaddress   = string.Empty,
                        Type        = DetectIPType.DETECT_IP_TYPE_FRIST,
                    };
                }
            }

            /// <summary>
            /// Native order is serial number bytes, IP bytes, then a 4-byte type, so these fields
            /// must keep this declaration order.
            /// </summary>
            [MarshalAs( UnmanagedType.ByValArray, SizeConst = MAX_HOSTSERIALNO_LENGTH )]
            byte[] serialno;
            [MarshalAs( UnmanagedType.ByValArray, SizeConst = MAX_IP_STR_LENGTH )]
            byte[] ipaddress;
            [MarshalAs( UnmanagedType.I4 )]
            DetectIPType type;

            public string Serialno
            {
                get { return GetString( serialno ); }
                set { serialno = GetBytes( value, MAX_HOSTSERIALNO_LENGTH); }
            }

            public string Ipaddress
            {
                get { return GetString( ipaddress ); }
                set { ipaddress = GetBytes( value, MAX_IP_STR_LENGTH ); }
            }

            public DetectIPType Type
            {
                get { return type; }
                set { type = value; }
            }
        }

        /// <summary>
        /// Data structure for ivd computer or transfer server
        /// </summary>
        public struct NodeIvdInfo
        {
            /// <summary>
            /// Runs every setter, so each array has its declared length (16 IVD slots, 16 ports, 64
            /// bytes for each text field), whereas default(NodeIvdInfo) leaves all arrays null.
            /// </summary>
            public static NodeIvdInfo Empty
            {
                get
                {
                    return new NodeIvdInfo
                    {
                        Serialno        = string.Empty,
                        Ipaddress       = string.Empty,
                        Type            = DetectIPType.DETECT_IP_TYPE_FRIST,
                        IvdInfos        = new SingalIvdInfo[] { },
                        NodePort        = 0,
                        SingalIvdPort   = new int[]{ },
                        NodeIdentifier  = string.Empty,
                    };
                }
            }

            [MarshalAs( UnmanagedType.ByValArray, SizeConst = MAX_HOSTSERIALNO_LENGTH )]
            byte[] serialno;
            [MarshalAs( UnmanagedType.ByValArray, SizeConst = MAX_IP_STR_LENGTH )]
            byte[] ipaddress;
            [MarshalAs( UnmanagedType.I4 )]
            DetectIPType type;
            /// <summary>
            /// The 16 nested structs are marshalled inline, each with its own fixed-length arrays.
            /// </summary>
            [MarshalAs( UnmanagedType.ByValArray, SizeConst = MAX_IVD_COUNT_PER_CAL )]
            SingalIvdInfo[] ivdInfos;
            [MarshalAs( UnmanagedType.I4 )]
            int nodePort;
            [MarshalAs( UnmanagedType.ByValArray, SizeConst = MAX_IVD_COUNT_PER_CAL, ArraySubType = UnmanagedType.I4 )]
            int[] singalIvdPort;
            /// <summary>
            /// Backing bytes for NodeIdentifier, placed last in the layout.
            /// </summary>
            [MarshalAs( UnmanagedType.ByValArray, SizeConst = MAX_HOSTSERIALNO_LENGTH, ArraySubType = UnmanagedType.I1 )]
            byte[] nodeReverse;

            public string Serialno
            {
                get { return GetString( serialno ); }
                set { serialno = GetBytes( value, MAX_HOSTSERIALNO_LENGTH); }
            }

            public string Ipaddress
            {
                get { return GetString( ipaddress ); }
                set { ipaddress = GetBytes( value, MAX_IP_STR_LENGTH ); }
            }

            public DetectIPType Type
            {
                get { return type; }
                set { type = value; }
            }

            public SingalIvdInfo[] IvdInfos
            {
                get { return ivdInfos; }
                set
                {
                    // Pads to 16 with default(SingalIvdInfo), whose Type is 0 (FRIST), so padding
                    // slots count as invalid; more than 16 entries make Array.Copy throw
                    // ArgumentException.
                    ivdInfos        = new SingalIvdInfo[ MAX_IVD_COUNT_PER_CAL ];
                    Array.Copy( value, ivdInfos, value.Length );
                }
            }

            public int NodePort
            {
                get { return nodePort; }
                set { nodePort = value; }
            }

            public int[] SingalIvdPort
            {
                get { return singalIvdPort; }
                set
                {
                    // Example: {10800} becomes {10800, 0, ..., 0} with 16 elements; more than 16
                    // ports throw ArgumentException from Array.Copy.
                    int[] ports = Enumerable.Repeat( 0, MAX_IVD_COUNT_PER_CAL ).ToArray();
                    Array.Copy( value, ports, value.Length );
                    singalIvdPort = ports;
                }
            }

            public string NodeIdentifier
            {
                get { return GetString( nodeReverse ); }
                set { nodeReverse = GetBytes( value, MAX_HOSTSERIALNO_LENGTH ); }
            }
        }

        /// <summary>
        /// Data structure for tcp ip configuration
        /// </summary>
        public struct IvdInfo
        {
            /// <summary>
            /// Passing a zero-length array through the setter gives 64 NodeIvdInfo.Empty slots.
            /// </summary>
            public static IvdInfo Empty
            {
                get
                {
                    return  new IvdInfo { Ivdinfo = new NodeIvdInfo[ 0 ] };
                }
            }

            [MarshalAs( UnmanagedType.ByValArray, SizeConst = MAX_IVD_NODE_COUNT )]
            NodeIvdInfo[] ivdinfo;

            public NodeIvdInfo[] Ivdinfo
            {
                get { return ivdinfo; }
                set
                {
                    // Pads with NodeIvdInfo.Empty rather than default so that every slot's nested
                    // arrays have their declared lengths. Repeat copies one struct value, so all
                    // padded slots share the same inner array instances. More than 64 nodes throw
                    // ArgumentException.
                    ivdinfo = Enumerable.Repeat( NodeIvdInfo.Empty, MAX_IVD_NODE_COUNT ).ToArray();
                    Array.Copy( value, ivdinfo, value.Length );
                }
            }
        }
#endregion DETECTIP_LIB
#endregion Structs

#region Methods
#region DETECTIP_LIB
#region DetectInterfaceMethodsHead

        /// <summary>
        /// The returned handle is the one later passed to IvdDetectIpServiceReplyIpInfo and
        /// IvdDetectIpServiceUninit.
        /// </summary>
        [DllImport( DllName, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
        internal static extern IntPtr IvdDetectIpServiceInit(        // Return:   The Handle Of This Progress,Guarantee Handle Not IntPtr.Zero,Equal To Handle Is Perpetual
            [ MarshalAs( UnmanagedType.I4 ) ] DetectIPType type,            // Param: value Must be Quavito ivd such as IVD-8000
            [ MarshalAs( UnmanagedType.I4 ) ] int port,                     // Param: default    60001
            [ MarshalAs( UnmanagedType.LPStr ) ] string serial,             // Param:  Quavito Host Computer SerialNo
            CallbackDetectIpRequestNotify requestCallback                   // Param: Notify Callback
        );

        [DllImport( DllName, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
        internal static extern void IvdDetectIpServiceUninit(IntPtr handle);

        /// <summary>
        /// The node info goes by reference, so its arrays must already have their declared lengths;
        /// build it from NodeIvdInfo.Empty or through its setters.
        /// </summary>
        [DllImport( DllName, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
        internal static extern int IvdDetectIpServiceReplyIpInfo( // Return: 0:Completion 
            IntPtr handle,                                        // Param:  Handle From IvdDetectIpServiceInit Return
            ref NodeIvdInfo ivdInfo,                              // Return: IP Address Of Target Device
            [ MarshalAs( UnmanagedType.LPStr )] string ip
        );
#endregion DetectInterfaceMethodsHead

        /// <summary>
        /// The struct is not blittable, so the marshaller copies it to native memory and back, and
        /// the library's writes appear in the caller's struct after the call.
        /// </summary>
        [DllImport( DllName, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
        public static extern int AllocatePorts( ref IvdAllocatedPorts ivdPorts );

        /// <summary>
        /// The string is passed as an ANSI char pointer because of CharSet.Ansi.
        /// </summary>
        [DllImport( DllName, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
        public static extern int IvdInitializeDefaulttrace(string traceName);
        
        /// <summary>
        /// Takes a raw pointer to an IvdInfo buffer that the library fills in; the managed wrapper
        /// below passes time in whole seconds.
        /// </summary>
        [DllImport( DllName, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
        internal static extern void DetectIvdIPInfo(IntPtr handle, int port, int time, int hopCount);

        [DllImport( DllName, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
        public static extern int DetectInitializeDefaulttrace( string path );

        [DllImport( DllName, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi )]
        public static extern int GetDefautChannelPort( int detectChannelPort );
#endregion DETECTIP_LIB
#endregion Methods
        #region Method

        private IPDetectNativeMethods() { }

        /// <summary>
        /// Returns only nodes with a valid type, so the result holds 0 to 64 entries; timeout is
        /// converted to whole seconds by rounding up.
        /// </summary>
        public static NodeIvdInfo[] DetectIvdIPInfo( int port, int timeout, int hopCount)
        {
            IvdInfo info = default( IvdInfo );
            // The native call writes into the memory behind this handle, and the result is read
            // back before the using block disposes it.
            using ( UnmanagedMemoryHandle     muIvdInfoHandle = UnmanagedMemoryHandle.Create( new IvdInfo[ ] { info } ))
            {
                // Rounds up to whole seconds: 1500 gives (1500+999)/1000 = 2, 1000 gives 1, 1
                // gives 1, and 0 gives 0. Values above int.MaxValue minus 999 wrap negative under
                // the default unchecked arithmetic.
                int                     s = (timeout + 999) / 1000;
                DetectIvdIPInfo( muIvdInfoHandle.Ptr, port, s, hopCount );
                // Copies the native result back into a managed IvdInfo before the buffer is freed.
                info                        = InteropHelper.PtrToStructure<IvdInfo>( muIvdInfoHandle.Ptr );
                // Drops zero-filled unused slots, whose type is 0, along with any out-of-range
                // type.
                return info.Ivdinfo.Where( i => IsDetectIpTypeValid( i.Type ) ).ToArray();
            }
        }

        /// <summary>
        /// Strict bounds: 0 and 48 fail, 1 through 47 pass, and any out-of-range integer cast into
        /// the enum also fails.
        /// </summary>
        internal static bool IsDetectIpTypeValid( DetectIPType type )
        {
            return type > DetectIPType.DETECT_IP_TYPE_FRIST && type < DetectIPType.DETECT_IP_TYPE_LAST;
        }
        #endregion Method
    }
}
