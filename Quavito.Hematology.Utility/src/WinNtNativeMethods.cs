using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// winnt.h定义的本机结构体以及枚举定义
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("ByManualWritten", "1.0")]
    public static class WinNtNativeMethods
    {
        #region 常值定义

        /// <summary>
        /// 假值
        /// </summary>
        public const int FALSE = 0;

        /// <summary>
        /// 真值
        /// </summary>
        public const int TRUE = 1;

        /// <summary>
        /// ANYSIZE_ARRAY
        /// </summary>
        private const int ANYSIZE_ARRAY = 1;

        private const int IMAGE_NUMBEROF_DIRECTORY_ENTRIES = 16;

        /// <summary>
        /// The maximum number of objects that a single wait can wait upon,
        /// </summary>
        public const int MAXIMUM_WAIT_OBJECTS = 64;

        /// <summary>
        /// 最大路径长度，MAX_PATH
        /// </summary>
        public const int MAX_PATH = 260;

        /// <summary>
        /// 所有处理器组
        /// </summary>
        public const ushort ALL_PROCESSOR_GROUPS = 0xffff;

        #endregion

        #region 将结构体转换为GUID

        /// <summary>
        /// 本机GUID结构体转换到.NET的GUID类型
        /// </summary>
        /// <param name="nativeGuid">本机Guid</param>
        /// <returns>GUID</returns>
        public static Guid ToGuid(NativeGuid nativeGuid)
        {
            return new Guid(
                (int)nativeGuid.Data1,
                (short)nativeGuid.Data2,
                (short)nativeGuid.Data3,
                nativeGuid.Data4);
        }

        /// <summary>
        /// GUID结构体转换到本机GUID
        /// </summary>
        /// <param name="guid">GUID</param>
        /// <returns>本机GUID</returns>
        public static NativeGuid ToNativeGuid(Guid guid)
        {
            byte[] br = guid.ToByteArray();
            NativeGuid sr = NativeGuid.Empty;
            using (UnmanagedMemoryHandle ushandle = UnmanagedMemoryHandle.Create(new NativeGuid[] { NativeGuid.Empty }))
            {
                int length = Math.Min(br.Length, ushandle.Length);
                Marshal.Copy(br, 0, ushandle.Ptr, length);
                sr = (NativeGuid)Marshal.PtrToStructure(ushandle.Ptr, typeof(NativeGuid));
                return sr;
            }
        }

        /// <summary>
        /// GUID定值
        /// </summary>
        /// <param name="l">l-32bit</param>
        /// <param name="w1">w1-16bit</param>
        /// <param name="w2">w2-16bit</param>
        /// <param name="b1">b1-8bit</param>
        /// <param name="b2">b2-8bit</param>
        /// <param name="b3">b3-8bit</param>
        /// <param name="b4">b4-8bit</param>
        /// <param name="b5">b5-8bit</param>
        /// <param name="b6">b6-8bit</param>
        /// <param name="b7">b7-8bit</param>
        /// <param name="b8">b8-8bit</param>
        /// <returns>GUID结构体</returns>
        public static NativeGuid DefineGuid(
            uint l,
            ushort w1,
            ushort w2,
            byte b1,
            byte b2,
            byte b3,
            byte b4,
            byte b5,
            byte b6,
            byte b7,
            byte b8)
        {
            NativeGuid nativeGuid = new NativeGuid
            {
                Data1 = l,
                Data2 = w1,
                Data3 = w2,
                Data4 = new byte[] { b1, b2, b3, b4, b5, b6, b7, b8 }
            };
            return nativeGuid;
        }

        #endregion

        #region 枚举

        #region 映像文件环境
        /// <summary>
        /// 映像文件环境
        /// </summary>
        public enum ImageFileMachine : uint
        {
            /// <summary>
            /// The contents of this field are assumed to be applicable to any machine type
            /// </summary>
            IMAGE_FILE_MACHINE_UNKNOWN = 0x00000,

            /// <summary>
            /// Intel 386
            /// </summary>
            IMAGE_FILE_MACHINE_I386 = 0x0014c,

            /// <summary>
            /// MIPS little-endian, 0x160 big-endian
            /// </summary>
            IMAGE_FILE_MACHINE_R3000 = 0x00162,

            /// <summary>
            /// MIPS little-endian
            /// </summary>
            IMAGE_FILE_MACHINE_R4000 = 0x00166,

            /// <summary>
            /// MIPS little-endian
            /// </summary>
            IMAGE_FILE_MACHINE_R10000 = 0x00168,

            /// <summary>
            /// MIPS little-endian WCE v2
            /// </summary>
            IMAGE_FILE_MACHINE_WCEMIPSV2 = 0x00169,

            /// <summary>
            /// Alpha_AXP
            /// </summary>
            IMAGE_FILE_MACHINE_ALPHA = 0x00184,

            /// <summary>
            /// SH3 little-endian
            /// </summary>
            IMAGE_FILE_MACHINE_SH3 = 0x001a2,

            /// <summary>
            /// SH3 DSP
            /// </summary>
            IMAGE_FILE_MACHINE_SH3DSP = 0x001a3,

            /// <summary>
            /// SH3E little-endian
            /// </summary>
            IMAGE_FILE_MACHINE_SH3E = 0x001a4,

            /// <summary>
            /// SH4 little-endian
            /// </summary>
            IMAGE_FILE_MACHINE_SH4 = 0x001a6,

            /// <summary>
            /// SH5
            /// </summary>
            IMAGE_FILE_MACHINE_SH5 = 0x001a8,

            /// <summary>
            /// ARM Little-Endian
            /// </summary>
            IMAGE_FILE_MACHINE_ARM = 0x001c0,

            /// <summary>
            /// ARM Thumb/Thumb-2 Little-Endian
            /// </summary>
            IMAGE_FILE_MACHINE_THUMB = 0x001c2,

            /// <summary>
            /// ARM Thumb-2 Little-Endian
            /// </summary>
            IMAGE_FILE_MACHINE_ARMNT = 0x001c4,

            /// <summary>
            /// Matsushita AM33
            /// </summary>
            IMAGE_FILE_MACHINE_AM33 = 0x001d3,

            /// <summary>
            /// IBM PowerPC Little-Endian
            /// </summary>
            IMAGE_FILE_MACHINE_POWERPC = 0x001F0,

            /// <summary>
            /// POWERPCFP
            /// </summary>
            IMAGE_FILE_MACHINE_POWERPCFP = 0x001f1,

            /// <summary>
            /// Intel 64
            /// </summary>
            IMAGE_FILE_MACHINE_IA64 = 0x00200,

            /// <summary>
            /// MIPS
            /// </summary>
            IMAGE_FILE_MACHINE_MIPS16 = 0x00266,

            /// <summary>
            /// ALPHA64
            /// </summary>
            IMAGE_FILE_MACHINE_ALPHA64 = 0x00284,

            /// <summary>
            /// MIPS
            /// </summary>
            IMAGE_FILE_MACHINE_MIPSFPU = 0x00366,

            /// <summary>
            /// MIPS
            /// </summary>
            IMAGE_FILE_MACHINE_MIPSFPU16 = 0x00466,

            /// <summary>
            /// ALPHA64
            /// </summary>
            IMAGE_FILE_MACHINE_AXP64 = 0x00284,

            /// <summary>
            /// Infineon
            /// </summary>
            IMAGE_FILE_MACHINE_TRICORE = 0x00520,

            /// <summary>
            /// CEF
            /// </summary>
            IMAGE_FILE_MACHINE_CEF = 0x00cef,

            /// <summary>
            /// EFI Byte Code
            /// </summary>
            IMAGE_FILE_MACHINE_EBC = 0x00ebc,

            /// <summary>
            /// AMD64 (K8)
            /// </summary>
            IMAGE_FILE_MACHINE_AMD64 = 0x08664,

            /// <summary>
            /// M32R little-endian
            /// </summary>
            IMAGE_FILE_MACHINE_M32R = 0x09041,

            /// <summary>
            /// CEE
            /// </summary>
            IMAGE_FILE_MACHINE_CEE = 0x0C0EE,

            /// <summary>
            /// Same as IMAGE_FILE_MACHINE_I386
            /// </summary>
            X86 = 0x0014c,

            /// <summary>
            /// Same as IMAGE_FILE_MACHINE_AMD64
            /// </summary>
            X64 = 0x08664,
        }

        #endregion

        #region 逻辑处理器关系

        /// <summary>
        /// 逻辑处理器关系
        /// </summary>
        public enum LogicalProcessorRelationship : uint
        {
            /// <summary>
            /// RelationProcessorCore
            /// </summary>
            RelationProcessorCore = 0,

            /// <summary>
            /// RelationNumaNode
            /// </summary>
            RelationNumaNode = 1,

            /// <summary>
            /// RelationCache
            /// </summary>
            RelationCache = 2,

            /// <summary>
            /// RelationProcessorPackage
            /// </summary>
            RelationProcessorPackage = 3,

            /// <summary>
            /// RelationGroup
            /// </summary>
            RelationGroup = 4,

            /// <summary>
            /// RelationAll
            /// </summary>
            RelationAll = 0xffff,
        }

        #endregion

        #region 处理器缓存类型

        /// <summary>
        /// 处理器缓存类型
        /// </summary>
        public enum ProcessorCacheType
        {
            /// <summary>
            /// CacheUnified
            /// </summary>
            CacheUnified = 0,

            /// <summary>
            /// CacheInstruction
            /// </summary>
            CacheInstruction = 1,

            /// <summary>
            /// CacheData
            /// </summary>
            CacheData = 2,

            /// <summary>
            /// CacheTrace
            /// </summary>
            CacheTrace = 3,
        }

        #endregion

        #region 访问令牌信息项类型

        /// <summary>
        /// 访问令牌信息项类型
        /// </summary>
        public enum TokenInformationClass : uint
        {
            /// <summary>
            /// TokenUser
            /// </summary>
            TokenUser = 1,

            /// <summary>
            /// TokenGroups
            /// </summary>
            TokenGroups = 2,

            /// <summary>
            /// TokenPrivileges
            /// </summary>
            TokenPrivileges = 3,

            /// <summary>
            /// TokenOwner
            /// </summary>
            TokenOwner = 4,

            /// <summary>
            /// TokenPrimaryGroup
            /// </summary>
            TokenPrimaryGroup = 5,

            /// <summary>
            /// TokenDefaultDacl
            /// </summary>
            TokenDefaultDacl = 6,

            /// <summary>
            /// TokenSource
            /// </summary>
            TokenSource = 7,

            /// <summary>
            /// TokenType
            /// </summary>
            TokenType = 8,

            /// <summary>
            /// TokenImpersonationLevel
            /// </summary>
            TokenImpersonationLevel = 9,

            /// <summary>
            /// TokenStatistics
            /// </summary>
            TokenStatistics = 10,

            /// <summary>
            /// TokenRestrictedSids
            /// </summary>
            TokenRestrictedSids = 11,

            /// <summary>
            /// TokenSessionId
            /// </summary>
            TokenSessionId = 12,

            /// <summary>
            /// TokenGroupsAndPrivileges
            /// </summary>
            TokenGroupsAndPrivileges = 13,

            /// <summary>
            /// TokenSessionReference
            /// </summary>
            TokenSessionReference = 14,

            /// <summary>
            /// TokenSandBoxInert
            /// </summary>
            TokenSandBoxInert = 15,

            /// <summary>
            /// TokenAuditPolicy
            /// </summary>
            TokenAuditPolicy = 16,

            /// <summary>
            /// TokenOrigin
            /// </summary>
            TokenOrigin = 17,

            /// <summary>
            /// TokenElevationType
            /// </summary>
            TokenElevationType = 18,

            /// <summary>
            /// TokenLinkedToken
            /// </summary>
            TokenLinkedToken = 19,

            /// <summary>
            /// TokenElevation
            /// </summary>
            TokenElevation = 20,

            /// <summary>
            /// TokenHasRestrictions
            /// </summary>
            TokenHasRestrictions = 21,

            /// <summary>
            /// TokenAccessInformation
            /// </summary>
            TokenAccessInformation = 22,

            /// <summary>
            /// TokenVirtualizationAllowed
            /// </summary>
            TokenVirtualizationAllowed = 23,

            /// <summary>
            /// TokenVirtualizationEnabled
            /// </summary>
            TokenVirtualizationEnabled = 24,

            /// <summary>
            /// TokenIntegrityLevel
            /// </summary>
            TokenIntegrityLevel = 25,

            /// <summary>
            /// TokenUIAccess
            /// </summary>
            TokenUIAccess = 26,

            /// <summary>
            /// TokenMandatoryPolicy
            /// </summary>
            TokenMandatoryPolicy = 27,

            /// <summary>
            /// TokenLogonSid
            /// </summary>
            TokenLogonSid = 28,

            /// <summary>
            /// TokenIsAppContainer
            /// </summary>
            TokenIsAppContainer = 29,

            /// <summary>
            /// TokenCapabilities
            /// </summary>
            TokenCapabilities = 30,

            /// <summary>
            /// TokenAppContainerSid
            /// </summary>
            TokenAppContainerSid = 31,

            /// <summary>
            /// TokenAppContainerNumber
            /// </summary>
            TokenAppContainerNumber = 32,

            /// <summary>
            /// TokenUserClaimAttributes
            /// </summary>
            TokenUserClaimAttributes = 33,

            /// <summary>
            /// TokenDeviceClaimAttributes
            /// </summary>
            TokenDeviceClaimAttributes = 34,

            /// <summary>
            /// TokenRestrictedUserClaimAttributes
            /// </summary>
            TokenRestrictedUserClaimAttributes = 35,

            /// <summary>
            /// TokenRestrictedDeviceClaimAttributes
            /// </summary>
            TokenRestrictedDeviceClaimAttributes = 36,

            /// <summary>
            /// TokenDeviceGroups
            /// </summary>
            TokenDeviceGroups = 37,

            /// <summary>
            /// TokenRestrictedDeviceGroups
            /// </summary>
            TokenRestrictedDeviceGroups = 38,

            /// <summary>
            /// TokenSecurityAttributes
            /// </summary>
            TokenSecurityAttributes = 39,

            /// <summary>
            /// TokenIsRestricted
            /// </summary>
            TokenIsRestricted = 40,

            /// <summary>
            /// TokenProcessTrustLevel
            /// </summary>
            TokenProcessTrustLevel = 41,

            /// <summary>
            /// MaxTokenInfoClass
            /// </summary>
            MaxTokenInfoClass = 42,
        }

        #endregion

        #endregion

        #region 本机结构体定义

        #region 系统逻辑处理器信息中拥有处理器核心

        /// <summary>
        /// 系统逻辑处理器信息中拥有处理器核心
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SystemLogicalProcessorInformationProcessCore
        {
            /// <summary>
            /// 标记[Char]
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            private byte flags;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static SystemLogicalProcessorInformationProcessCore Empty
            {
                get
                {
                    return new SystemLogicalProcessorInformationProcessCore { flags = 0 };
                }
            }

            /// <summary>
            /// 获取或设置标记
            /// </summary>
            public byte Flags
            {
                get
                {
                    return this.flags;
                }

                set
                {
                    this.flags = value;
                }
            }
        }

        #endregion

        #region 系统逻辑处理器信息中数组节点

        /// <summary>
        /// 系统逻辑处理器信息中数组节点
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SystemLogicalProcessorInformationNumaNode
        {
            /// <summary>
            /// 节点号
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint nodeNumber;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static SystemLogicalProcessorInformationNumaNode Empty
            {
                get
                {
                    return new SystemLogicalProcessorInformationNumaNode { nodeNumber = 0 };
                }
            }

            /// <summary>
            /// 获取或设置节点号
            /// </summary>
            public uint NodeNumber
            {
                get
                {
                    return this.nodeNumber;
                }

                set
                {
                    this.nodeNumber = value;
                }
            }
        }

        #endregion

        #region 缓存描述符

        /// <summary>
        /// 缓存描述符
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CacheDescriptor
        {
            /// <summary>
            /// 级别
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            private byte level;

            /// <summary>
            /// 度
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            private byte associativity;

            /// <summary>
            /// 行大小
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private ushort lineSize;

            /// <summary>
            /// 大小
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint size;

            /// <summary>
            /// 类型
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint type;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static CacheDescriptor Empty
            {
                get
                {
                    return new CacheDescriptor { level = 0, associativity = 0, lineSize = 0, size = 0, type = 0 };
                }
            }

            /// <summary>
            /// 获取或设置级别
            /// </summary>
            public byte Level
            {
                get
                {
                    return this.level;
                }

                set
                {
                    this.level = value;
                }
            }

            /// <summary>
            /// 获取或设置度
            /// </summary>
            public byte Associativity
            {
                get
                {
                    return this.associativity;
                }

                set
                {
                    this.associativity = value;
                }
            }

            /// <summary>
            /// 获取或设置行大小
            /// </summary>
            public ushort LineSize
            {
                get
                {
                    return this.lineSize;
                }

                set
                {
                    this.lineSize = value;
                }
            }

            /// <summary>
            /// 获取或设置大小
            /// </summary>
            public uint Size
            {
                get
                {
                    return this.size;
                }

                set
                {
                    this.size = value;
                }
            }

            /// <summary>
            /// 获取或设置类型
            /// </summary>
            public uint Type
            {
                get
                {
                    return this.type;
                }

                set
                {
                    this.type = value;
                }
            }
        }

        #endregion

        #region 系统逻辑处理器信息中虚拟保留

        /// <summary>
        /// 系统逻辑处理器信息中虚拟保留
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SystemLogicalProcessorInformationDummyReserved
        {
            /// <summary>
            /// 保留1
            /// </summary>
            private ulong r1;

            /// <summary>
            /// 保留2
            /// </summary>
            private ulong r2;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static SystemLogicalProcessorInformationDummyReserved Empty
            {
                get
                {
                    return new SystemLogicalProcessorInformationDummyReserved { r1 = 0, r2 = 0 };
                }
            }

            /// <summary>
            /// 获取或设置保留1
            /// </summary>
            public ulong R1
            {
                get
                {
                    return this.r1;
                }

                set
                {
                    this.r1 = value;
                }
            }

            /// <summary>
            /// 获取或设置保留2
            /// </summary>
            public ulong R2
            {
                get
                {
                    return this.r2;
                }

                set
                {
                    this.r2 = value;
                }
            }
        }

        #endregion

        #region 系统逻辑处理器信息虚拟体

        /// <summary>
        /// 系统逻辑处理器信息虚拟体
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct SystemLogicalProcessorInformationDummy
        {
            /// <summary>
            /// 处理器核心
            /// </summary>
            [FieldOffset(0)]
            private SystemLogicalProcessorInformationProcessCore processorCore;

            /// <summary>
            /// Numa节点
            /// </summary>
            [FieldOffset(0)]
            private SystemLogicalProcessorInformationNumaNode numaNode;

            /// <summary>
            /// 缓存
            /// </summary>
            [FieldOffset(0)]
            private CacheDescriptor cache;

            /// <summary>
            /// 保留
            /// </summary>
            [FieldOffset(0)]
            private SystemLogicalProcessorInformationDummyReserved reserved;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static SystemLogicalProcessorInformationDummy Empty
            {
                get
                {
                    return new SystemLogicalProcessorInformationDummy
                    {
                        ProcessorCore = SystemLogicalProcessorInformationProcessCore.Empty,
                        NumaNode = SystemLogicalProcessorInformationNumaNode.Empty,
                        Cache = CacheDescriptor.Empty,
                        Reserved = SystemLogicalProcessorInformationDummyReserved.Empty,
                    };
                }
            }

            /// <summary>
            /// 获取或设置处理器核心
            /// </summary>
            public SystemLogicalProcessorInformationProcessCore ProcessorCore
            {
                get
                {
                    return this.processorCore;
                }

                set
                {
                    this.processorCore = value;
                }
            }

            /// <summary>
            /// 获取或设置Numa节点
            /// </summary>
            public SystemLogicalProcessorInformationNumaNode NumaNode
            {
                get
                {
                    return this.numaNode;
                }

                set
                {
                    this.numaNode = value;
                }
            }

            /// <summary>
            /// 获取或设置缓存
            /// </summary>
            public CacheDescriptor Cache
            {
                get
                {
                    return this.cache;
                }

                set
                {
                    this.cache = value;
                }
            }

            /// <summary>
            /// 获取或设置保留
            /// </summary>
            public SystemLogicalProcessorInformationDummyReserved Reserved
            {
                get
                {
                    return this.reserved;
                }

                set
                {
                    this.reserved = value;
                }
            }
        }

        #endregion

        #region 系统逻辑处理器信息

        /// <summary>
        /// 系统逻辑处理器信息
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SystemLogicalProcessorInformation
        {
            /// <summary>
            /// 处理器掩码
            /// </summary>
            [MarshalAs(UnmanagedType.U8)]
            private ulong processorMask;

            /// <summary>
            /// 关系
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint relationship;

            /// <summary>
            /// 虚拟
            /// </summary>
            private SystemLogicalProcessorInformationDummy dummy;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static SystemLogicalProcessorInformation Empty
            {
                get
                {
                    return new SystemLogicalProcessorInformation
                    {
                        ProcessorMask = 0,
                        Relationship = 0,
                        Dummy = SystemLogicalProcessorInformationDummy.Empty,
                    };
                }
            }

            /// <summary>
            /// 获取或设置处理器掩码
            /// </summary>
            public ulong ProcessorMask
            {
                get
                {
                    return this.processorMask;
                }

                set
                {
                    this.processorMask = value;
                }
            }

            /// <summary>
            /// 获取或设置关系
            /// </summary>
            public uint Relationship
            {
                get
                {
                    return this.relationship;
                }

                set
                {
                    this.relationship = value;
                }
            }

            /// <summary>
            /// 获取或设置虚拟
            /// </summary>
            public SystemLogicalProcessorInformationDummy Dummy
            {
                get
                {
                    return this.dummy;
                }

                set
                {
                    this.dummy = value;
                }
            }
        }

        #endregion

        #region 安全属性

        /// <summary>
        /// 安全属性
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SecurityAttributes
        {
            /// <summary>
            /// 长度
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint length;

            /// <summary>
            /// 安全描述符
            /// </summary>
            private IntPtr securityDescriptor;

            /// <summary>
            /// 是否继承句柄
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint inheritHandle;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static SecurityAttributes Empty
            {
                get
                {
                    return new SecurityAttributes { length = 0, securityDescriptor = IntPtr.Zero, inheritHandle = 0 };
                }
            }

            /// <summary>
            /// 获取或设置长度
            /// </summary>
            public uint Length
            {
                get
                {
                    return this.length;
                }

                set
                {
                    this.length = value;
                }
            }

            /// <summary>
            /// 获取或设置安全描述符
            /// </summary>
            public IntPtr SecurityDescriptor
            {
                get
                {
                    return this.securityDescriptor;
                }

                set
                {
                    this.securityDescriptor = value;
                }
            }

            /// <summary>
            /// 获取或设置是否继承句柄
            /// </summary>
            public uint InheritHandle
            {
                get
                {
                    return this.inheritHandle;
                }

                set
                {
                    this.inheritHandle = value;
                }
            }
        }

        #endregion

        #region 坐标

        /// <summary>
        /// 坐标
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Coord
        {
            /// <summary>
            /// x
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private ushort x;

            /// <summary>
            /// y
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private ushort y;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static Coord Empty
            {
                get
                {
                    return new Coord { x = 0, y = 0 };
                }
            }

            /// <summary>
            /// 获取或设置x
            /// </summary>
            public ushort X
            {
                get
                {
                    return this.x;
                }

                set
                {
                    this.x = value;
                }
            }

            /// <summary>
            /// 获取或设置y
            /// </summary>
            public ushort Y
            {
                get
                {
                    return this.y;
                }

                set
                {
                    this.y = value;
                }
            }
        }
        #endregion

        #region 局部唯一标识符

        /// <summary>
        /// 局部唯一标识符
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Luid
        {
            /// <summary>
            /// 低位
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint lowPart;

            /// <summary>
            /// 高位
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int highPart;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static Luid Empty
            {
                get
                {
                    return new Luid { LowPart = 0, HighPart = 0 };
                }
            }

            /// <summary>
            /// 获取或设置低位
            /// </summary>
            public uint LowPart
            {
                get
                {
                    return this.lowPart;
                }

                set
                {
                    this.lowPart = value;
                }
            }

            /// <summary>
            /// 获取或设置高位4byte
            /// </summary>
            public int HighPart
            {
                get
                {
                    return this.highPart;
                }

                set
                {
                    this.highPart = value;
                }
            }
        }

        #endregion

        #region 局部唯一标识符和属性

        /// <summary>
        /// 局部唯一标识符和属性
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct LuidAndAttributes
        {
            /// <summary>
            /// 局部唯一标识符
            /// </summary>
            private Luid luid;

            /// <summary>
            /// 属性
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint attributes;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static LuidAndAttributes Empty
            {
                get
                {
                    return new LuidAndAttributes { Luid = Luid.Empty, Attributes = 0 };
                }
            }

            /// <summary>
            /// 获取或设置局部唯一标识符
            /// </summary>
            public Luid Luid
            {
                get
                {
                    return this.luid;
                }

                set
                {
                    this.luid = value;
                }
            }

            /// <summary>
            /// 获取或设置属性
            /// </summary>
            public uint Attributes
            {
                get
                {
                    return this.attributes;
                }

                set
                {
                    this.attributes = value;
                }
            }
        }

        #endregion

        #region 访问令牌权限头

        /// <summary>
        /// 访问令牌权限头
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TokenPrivilegesHeader
        {
            /// <summary>
            /// 权限数量
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint privilegeCount;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static TokenPrivilegesHeader Empty
            {
                get
                {
                    return new TokenPrivilegesHeader { PrivilegeCount = 0 };
                }
            }

            /// <summary>
            /// 获取或设置权限数量
            /// </summary>
            public uint PrivilegeCount
            {
                get
                {
                    return this.privilegeCount;
                }

                set
                {
                    this.privilegeCount = value;
                }
            }
        }

        #endregion

        #region 访问令牌权限

        /// <summary>
        /// 访问令牌权限
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TokenPrivileges
        {
            /// <summary>
            /// 访问令牌权限头
            /// </summary>
            private TokenPrivilegesHeader header;

            /// <summary>
            /// 权限
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = ANYSIZE_ARRAY)]
            private LuidAndAttributes[] privileges;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static TokenPrivileges Empty
            {
                get
                {
                    return new TokenPrivileges
                    {
                        Header = TokenPrivilegesHeader.Empty,
                        Privileges = new LuidAndAttributes[0],
                    };
                }
            }

            /// <summary>
            /// 获取或设置访问令牌权限头
            /// </summary>
            public TokenPrivilegesHeader Header
            {
                get
                {
                    return this.header;
                }

                set
                {
                    this.header = value;
                }
            }

            /// <summary>
            /// 获取或设置权限
            /// </summary>
            public LuidAndAttributes[] Privileges
            {
                get
                {
                    return this.privileges;
                }

                set
                {
                    this.privileges = new LuidAndAttributes[ANYSIZE_ARRAY];
                    Array.Copy(value, privileges, value.Length);
                }
            }
        }

        #endregion

        #region 大整形数虚拟结构体

        /// <summary>
        /// 大整形数虚拟结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct LargeIntegerDummy
        {
            /// <summary>
            /// 低位4byte
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint lowPart;

            /// <summary>
            /// 高位4byte
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int highPart;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static LargeIntegerDummy Empty
            {
                get
                {
                    return new LargeIntegerDummy { lowPart = 0, highPart = 0 };
                }
            }

            /// <summary>
            /// 获取或设置低位
            /// </summary>
            public uint LowPart
            {
                get
                {
                    return this.lowPart;
                }

                set
                {
                    this.lowPart = value;
                }
            }

            /// <summary>
            /// 获取或设置高位
            /// </summary>
            public int HighPart
            {
                get
                {
                    return this.highPart;
                }

                set
                {
                    this.highPart = value;
                }
            }
        }

        #endregion

        #region 大整形数

        /// <summary>
        /// 大整形数
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct LargeInteger
        {
            /// <summary>
            /// 虚拟大整形数
            /// </summary>
            [FieldOffset(0)]
            private LargeIntegerDummy dummy;

            /// <summary>
            /// 8byte整形数
            /// </summary>
            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.I8)]
            private long quadPart;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static LargeInteger Empty
            {
                get
                {
                    return new LargeInteger { quadPart = 0 };
                }
            }

            /// <summary>
            /// 获取或设置虚拟结构体
            /// </summary>
            public LargeIntegerDummy Dummy
            {
                get
                {
                    return this.dummy;
                }

                set
                {
                    this.dummy = value;
                }
            }

            /// <summary>
            /// 获取或设置整形数
            /// </summary>
            public long QuadPart
            {
                get
                {
                    return this.quadPart;
                }

                set
                {
                    this.quadPart = value;
                }
            }
        }

        #endregion

        #region 无符号大整形数虚拟结构体

        /// <summary>
        /// 无符号大整形数虚拟结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct UlargeIntegerDummy
        {
            /// <summary>
            /// 低位4byte
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint lowPart;

            /// <summary>
            /// 高位4byte
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint highPart;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static UlargeIntegerDummy Empty
            {
                get
                {
                    return new UlargeIntegerDummy { LowPart = 0, HighPart = 0 };
                }
            }

            /// <summary>
            /// 获取或设置低位
            /// </summary>
            public uint LowPart
            {
                get
                {
                    return this.lowPart;
                }

                set
                {
                    this.lowPart = value;
                }
            }

            /// <summary>
            /// 获取或设置高位
            /// </summary>
            public uint HighPart
            {
                get
                {
                    return this.highPart;
                }

                set
                {
                    this.highPart = value;
                }
            }
        }

        #endregion

        #region 无符号大整形数

        /// <summary>
        /// 无符号大整形数
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct UlargeInteger
        {
            /// <summary>
            /// 虚拟大整形数
            /// </summary>
            [FieldOffset(0)]
            private UlargeIntegerDummy dummy;

            /// <summary>
            /// 8byte无符号整形数
            /// </summary>
            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.U8)]
            private ulong quadPart;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static UlargeInteger Empty
            {
                get
                {
                    return new UlargeInteger { Dummy = UlargeIntegerDummy.Empty, QuadPart = 0 };
                }
            }

            /// <summary>
            /// 获取或设置虚拟结构体
            /// </summary>
            public UlargeIntegerDummy Dummy
            {
                get
                {
                    return this.dummy;
                }

                set
                {
                    this.dummy = value;
                }
            }

            /// <summary>
            /// 获取或设置无符号大整形数
            /// </summary>
            public ulong QuadPart
            {
                get
                {
                    return this.quadPart;
                }

                set
                {
                    this.quadPart = value;
                }
            }
        }

        #endregion

        #region 时间

        /// <summary>
        /// 时间
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct FileTime
        {
            /// <summary>
            /// 低位
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint lowDateTime;

            /// <summary>
            /// 高位
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint highDateTime;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static FileTime Empty
            {
                get
                {
                    return new FileTime { lowDateTime = 0, highDateTime = 0 };
                }
            }

            /// <summary>
            /// 获取或设置低位
            /// </summary>
            public uint LowDateTime
            {
                get
                {
                    return this.lowDateTime;
                }

                set
                {
                    this.lowDateTime = value;
                }
            }

            /// <summary>
            /// 获取或设置高位
            /// </summary>
            public uint HighDateTime
            {
                get
                {
                    return this.highDateTime;
                }

                set
                {
                    this.highDateTime = value;
                }
            }
        }

        #endregion

        #region 辅助结构体Guid表示128位GUID的值

        /// <summary>
        /// 128位GUID的值
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct NativeGuid
        {
            /// <summary>
            /// 指定GUID 第一8位十六进制整数
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint data1;

            /// <summary>
            /// 指定GUID 第二组4位十六进制整数
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private ushort data2;

            /// <summary>
            /// 指定GUID 第三组4位十六进制整数
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private ushort data3;

            /// <summary>
            /// 指定GUID 剩余的8位十六进制整数
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8, ArraySubType = UnmanagedType.U1)]
            private byte[] data4;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static NativeGuid Empty
            {
                get
                {
                    return new NativeGuid { Data1 = 0, Data2 = 0, Data3 = 0, Data4 = Enumerable.Repeat((byte)0, 8).ToArray() };
                }
            }

            /// <summary>
            /// 获取或设置指定GUID 第一8位十六进制整数
            /// </summary>
            public uint Data1
            {
                get
                {
                    return this.data1;
                }

                set
                {
                    this.data1 = value;
                }
            }

            /// <summary>
            /// 获取或设置指定GUID 第二组4位十六进制整数
            /// </summary>
            public ushort Data2
            {
                get
                {
                    return this.data2;
                }

                set
                {
                    this.data2 = value;
                }
            }

            /// <summary>
            /// 获取或设置指定GUID 第三组4位十六进制整数
            /// </summary>
            public ushort Data3
            {
                get
                {
                    return this.data3;
                }

                set
                {
                    this.data3 = value;
                }
            }

            /// <summary>
            /// 获取或设置指定GUID 剩余的8位十六进制整数
            /// </summary>
            public byte[] Data4
            {
                get
                {
                    return this.data4;
                }

                set
                {
                    this.data4 = value;
                }
            }
        }

        #endregion

        #region 映像文件头

        /// <summary>
        /// 映像文件头
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ImageFileHeader
        {
            /// <summary>
            /// 映像文件环境标识
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private ushort machine;

            /// <summary>
            /// 节数量
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private ushort numberOfSections;

            /// <summary>
            /// 时间戳
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint timeDateStamp;

            /// <summary>
            /// 符号表指针
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint pointerToSymbolTable;

            /// <summary>
            /// 符号数量
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint numberOfSymbols;

            /// <summary>
            /// 可选映像头大小
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private ushort sizeOfOptionalHeader;

            /// <summary>
            /// 特征
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private ushort characteristics;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static ImageFileHeader Empty
            {
                get
                {
                    return new ImageFileHeader
                    {
                        Machine = 0,
                        NumberOfSections = 0,
                        TimeDateStamp = 0,
                        PointerToSymbolTable = 0,
                        NumberOfSymbols = 0,
                        SizeOfOptionalHeader = 0,
                        Characteristics = 0,
                    };
                }
            }

            /// <summary>
            /// 获取或设置映像文件环境标识
            /// </summary>
            public ushort Machine
            {
                get
                {
                    return this.machine;
                }

                set
                {
                    this.machine = value;
                }
            }

            /// <summary>
            /// 获取或设置节数量
            /// </summary>
            public ushort NumberOfSections
            {
                get
                {
                    return this.numberOfSections;
                }

                set
                {
                    this.numberOfSections = value;
                }
            }

            /// <summary>
            /// 获取或设置时间戳
            /// </summary>
            public uint TimeDateStamp
            {
                get
                {
                    return this.timeDateStamp;
                }

                set
                {
                    this.timeDateStamp = value;
                }
            }

            /// <summary>
            /// 获取或设置符号表指针
            /// </summary>
            public uint PointerToSymbolTable
            {
                get
                {
                    return this.pointerToSymbolTable;
                }

                set
                {
                    this.pointerToSymbolTable = value;
                }
            }

            /// <summary>
            /// 获取或设置符号数量
            /// </summary>
            public uint NumberOfSymbols
            {
                get
                {
                    return this.numberOfSymbols;
                }

                set
                {
                    this.numberOfSymbols = value;
                }
            }

            /// <summary>
            /// 获取或设置可选映像头大小
            /// </summary>
            public ushort SizeOfOptionalHeader
            {
                get
                {
                    return this.sizeOfOptionalHeader;
                }

                set
                {
                    this.sizeOfOptionalHeader = value;
                }
            }

            /// <summary>
            /// 获取或设置特征
            /// </summary>
            public ushort Characteristics
            {
                get
                {
                    return this.characteristics;
                }

                set
                {
                    this.characteristics = value;
                }
            }

            /// <summary>
            /// 获取映像文件环境枚举
            /// </summary>
            /// <returns>映像文件环境枚举</returns>
            public ImageFileMachine GetMachine()
            {
                return (ImageFileMachine)this.machine;
            }
        }

        #endregion

        #region 映像数据目录

        /// <summary>
        /// 映像数据目录
        /// </summary>
        public struct ImageDataDirectory
        {
            /// <summary>
            /// 虚拟地址，这里为虚拟地址的RVA值
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint virtualAddress;

            /// <summary>
            /// 大小
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint size;

            /// <summary>
            /// 获取或设置虚拟地址
            /// </summary>
            public uint VirtualAddress
            {
                get
                {
                    return this.virtualAddress;
                }

                set
                {
                    this.virtualAddress = value;
                }
            }

            /// <summary>
            /// 获取或设置大小
            /// </summary>
            public uint Size
            {
                get
                {
                    return this.size;
                }

                set
                {
                    this.size = value;
                }
            }
        }

        #endregion

        #region 32位映像可选头

        /// <summary>
        /// 32位映像可选头
        /// </summary>
        public struct ImageOptionalHeader32
        {
            /// <summary>
            /// 映像格式
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private ushort magic;

            /// <summary>
            /// 映像链接器的主要版本号
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            private byte majorLinkerVersion;

            /// <summary>
            /// 映像链接器的次要版本号
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            private byte minorLinkerVersion;

            /// <summary>
            /// 映像文件中的代码节大小
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint sizeOfCode;

            /// <summary>
            /// 映像文件中的已初始化数据节大小
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint sizeOfInitializedDate;

            /// <summary>
            /// 映像文件中的未初始化数据节大小
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint sizeOfUninitializedData;

            /// <summary>
            /// 程序执行入口地址的RVA值
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint addressOfEntryPoint;

            /// <summary>
            /// 代码节的起始地址的RVA值
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint baseOfCode;

            /// <summary>
            /// 数据节的起始地址的RVA值
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint baseOfData;

            /// <summary>
            /// 指向当前模块在虚拟进程地址空间中的起始地址
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint imageBase;

            /// <summary>
            /// 节在内存中的对齐值
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint sectionAlignment;

            /// <summary>
            /// 节在文件中的对齐大小
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint fileAlignment;

            /// <summary>
            /// 需要操作系统的主版本号
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private ushort majorOperatingSystemVersion;

            /// <summary>
            /// 需要操作系统的次版本号
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private ushort minorOperatingSystemVersion;

            /// <summary>
            /// 程序的主版本号
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private ushort majorImageVersion;

            /// <summary>
            /// 程序的次版本号
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private ushort minorImageVersion;

            /// <summary>
            /// 子系统的主版本号
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private ushort majorSubsystemVersion;

            /// <summary>
            /// 子系统的次版本号
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private ushort minorSubsystemVersion;

            /// <summary>
            /// 未用值
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint win32VersionValue;

            /// <summary>
            /// 内存映象大小
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint sizeOfImage;

            /// <summary>
            /// 映像头大小
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint sizeOfHeaders;

            /// <summary>
            /// 校验和，内核驱动装入时进行验证
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint checkSum;

            /// <summary>
            /// 子系统
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private ushort subsystem;

            /// <summary>
            /// DLL特性
            /// </summary>
            [MarshalAs(UnmanagedType.U2)]
            private ushort dllCharacteristics;

            /// <summary>
            /// 栈的保留空间大小
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint sizeOfStackReserve;

            /// <summary>
            /// 为栈实际提交的空间大小
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint sizeOfStackComit;

            /// <summary>
            /// 堆的保留空间大小
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint sizeOfHeapReserve;

            /// <summary>
            /// 为堆实际提交的空间大小
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint sizeOfHeapCommit;

            /// <summary>
            /// 加载器标志
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint loaderFlags;

            /// <summary>
            /// 数据目录
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint numberOfRvaAndSizes;

            /// <summary>
            /// 数据目录
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = IMAGE_NUMBEROF_DIRECTORY_ENTRIES)]
            private ImageDataDirectory[] dataDirectory;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static ImageOptionalHeader32 Empty
            {
                get
                {
                    return new ImageOptionalHeader32
                    {
                        Magic = 0,
                        MajorLinkerVersion = 0,
                        MinorLinkerVersion = 0,
                        SizeOfCode = 0,
                        SizeOfInitializedDate = 0,
                        SizeOfUninitializedData = 0,
                        AddressOfEntryPoint = 0,
                        BaseOfCode = 0,
                        BaseOfData = 0,
                        ImageBase = 0,
                        SectionAlignment = 0,
                        FileAlignment = 0,
                        MajorOperatingSystemVersion = 0,
                        MinorOperatingSystemVersion = 0,
                        MajorImageVersion = 0,
                        MinorImageVersion = 0,
                        MajorSubsystemVersion = 0,
                        MinorSubsystemVersion = 0,
                        Win32VersionValue = 0,
                        SizeOfImage = 0,
                        SizeOfHeaders = 0,
                        CheckSum = 0,
                        Subsystem = 0,
                        DllCharacteristics = 0,
                        SizeOfStackReserve = 0,
                        SizeOfStackComit = 0,
                        SizeOfHeapReserve = 0,
                        SizeOfHeapCommit = 0,
                        LoaderFlags = 0,
                        NumberOfRvaAndSizes = 0,
                        DataDirectory = new ImageDataDirectory[0],
                    };
                }
            }

            /// <summary>
            /// 获取或设置映像格式
            /// </summary>
            public ushort Magic
            {
                get
                {
                    return this.magic;
                }

                set
                {
                    this.magic = value;
                }
            }

            /// <summary>
            /// 获取或设置映像链接器的主要版本号
            /// </summary>
            public byte MajorLinkerVersion
            {
                get
                {
                    return this.majorLinkerVersion;
                }

                set
                {
                    this.majorLinkerVersion = value;
                }
            }

            /// <summary>
            /// 获取或设置映像链接器的次要版本号
            /// </summary>
            public byte MinorLinkerVersion
            {
                get
                {
                    return this.minorLinkerVersion;
                }

                set
                {
                    this.minorLinkerVersion = value;
                }
            }

            /// <summary>
            /// 获取或设置映像文件中的代码节大小
            /// </summary>
            public uint SizeOfCode
            {
                get
                {
                    return this.sizeOfCode;
                }

                set
                {
                    this.sizeOfCode = value;
                }
            }

            /// <summary>
            /// 获取或设置映像文件中的已初始化数据节大小
            /// </summary>
            public uint SizeOfInitializedDate
            {
                get
                {
                    return this.sizeOfInitializedDate;
                }

                set
                {
                    this.sizeOfInitializedDate = value;
                }
            }

            /// <summary>
            /// 获取或设置映像文件中的未初始化数据节大小
            /// </summary>
            public uint SizeOfUninitializedData
            {
                get
                {
                    return this.sizeOfUninitializedData;
                }

                set
                {
                    this.sizeOfUninitializedData = value;
                }
            }

            /// <summary>
            /// 获取或设置程序执行入口地址的RVA值
            /// </summary>
            public uint AddressOfEntryPoint
            {
                get
                {
                    return this.addressOfEntryPoint;
                }

                set
                {
                    this.addressOfEntryPoint = value;
                }
            }

            /// <summary>
            /// 获取或设置代码节的起始地址的RVA值
            /// </summary>
            public uint BaseOfCode
            {
                get
                {
                    return this.baseOfCode;
                }

                set
                {
                    this.baseOfCode = value;
                }
            }

            /// <summary>
            /// 获取或设置数据节的起始地址的RVA值
            /// </summary>
            public uint BaseOfData
            {
                get
                {
                    return this.baseOfData;
                }

                set
                {
                    this.baseOfData = value;
                }
            }

            /// <summary>
            /// 获取或设置指向当前模块在虚拟进程地址空间中的起始地址
            /// </summary>
            public uint ImageBase
            {
                get
                {
                    return this.imageBase;
                }

                set
                {
                    this.imageBase = value;
                }
            }

            /// <summary>
            /// 获取或设置节在内存中的对齐值
            /// </summary>
            public uint SectionAlignment
            {
                get
                {
                    return this.sectionAlignment;
                }

                set
                {
                    this.sectionAlignment = value;
                }
            }

            /// <summary>
            /// 获取或设置节在文件中的对齐大小
            /// </summary>
            public uint FileAlignment
            {
                get
                {
                    return this.fileAlignment;
                }

                set
                {
                    this.fileAlignment = value;
                }
            }

            /// <summary>
            /// 获取或设置需要操作系统的主版本号
            /// </summary>
            public ushort MajorOperatingSystemVersion
            {
                get
                {
                    return this.majorOperatingSystemVersion;
                }

                set
                {
                    this.majorOperatingSystemVersion = value;
                }
            }

            /// <summary>
            /// 获取或设置需要操作系统的次版本号
            /// </summary>
            public ushort MinorOperatingSystemVersion
            {
                get
                {
                    return this.minorOperatingSystemVersion;
                }

                set
                {
                    this.minorOperatingSystemVersion = value;
                }
            }

            /// <summary>
            /// 获取或设置程序的主版本号
            /// </summary>
            public ushort MajorImageVersion
            {
                get
                {
                    return this.majorImageVersion;
                }

                set
                {
                    this.majorImageVersion = value;
                }
            }

            /// <summary>
            /// 获取或设置程序的次版本号
            /// </summary>
            public ushort MinorImageVersion
            {
                get
                {
                    return this.minorImageVersion;
                }

                set
                {
                    this.minorImageVersion = value;
                }
            }

            /// <summary>
            /// 获取或设置子系统的主版本号
            /// </summary>
            public ushort MajorSubsystemVersion
            {
                get
                {
                    return this.majorSubsystemVersion;
                }

                set
                {
                    this.majorSubsystemVersion = value;
                }
            }

            /// <summary>
            /// 获取或设置子系统的次版本号
            /// </summary>
            public ushort MinorSubsystemVersion
            {
                get
                {
                    return this.minorSubsystemVersion;
                }

                set
                {
                    this.minorSubsystemVersion = value;
                }
            }

            /// <summary>
            /// 获取或设置未用值
            /// </summary>
            public uint Win32VersionValue
            {
                get
                {
                    return this.win32VersionValue;
                }

                set
                {
                    this.win32VersionValue = value;
                }
            }

            /// <summary>
            /// 获取或设置内存映象大小
            /// </summary>
            public uint SizeOfImage
            {
                get
                {
                    return this.sizeOfImage;
                }

                set
                {
                    this.sizeOfImage = value;
                }
            }

            /// <summary>
            /// 获取或设置映像头大小
            /// </summary>
            public uint SizeOfHeaders
            {
                get
                {
                    return this.sizeOfHeaders;
                }

                set
                {
                    this.sizeOfHeaders = value;
                }
            }

            /// <summary>
            /// 获取或设置校验和，内核驱动装入时进行验证
            /// </summary>
            public uint CheckSum
            {
                get
                {
                    return this.checkSum;
                }

                set
                {
                    this.checkSum = value;
                }
            }

            /// <summary>
            /// 获取或设置子系统
            /// </summary>
            public ushort Subsystem
            {
                get
                {
                    return this.subsystem;
                }

                set
                {
                    this.subsystem = value;
                }
            }

            /// <summary>
            /// 获取或设置DLL特性
            /// </summary>
            public ushort DllCharacteristics
            {
                get
                {
                    return this.dllCharacteristics;
                }

                set
                {
                    this.dllCharacteristics = value;
                }
            }

            /// <summary>
            /// 获取或设置栈的保留空间大小
            /// </summary>
            public uint SizeOfStackReserve
            {
                get
                {
                    return this.sizeOfStackReserve;
                }

                set
                {
                    this.sizeOfStackReserve = value;
                }
            }

            /// <summary>
            /// 获取或设置为栈实际提交的空间大小
            /// </summary>
            public uint SizeOfStackComit
            {
                get
                {
                    return this.sizeOfStackComit;
                }

                set
                {
                    this.sizeOfStackComit = value;
                }
            }

            /// <summary>
            /// 获取或设置堆的保留空间大小
            /// </summary>
            public uint SizeOfHeapReserve
            {
                get
                {
                    return this.sizeOfHeapReserve;
                }

                set
                {
                    this.sizeOfHeapReserve = value;
                }
            }

            /// <summary>
            /// 获取或设置为堆实际提交的空间大小
            /// </summary>
            public uint SizeOfHeapCommit
            {
                get
                {
                    return this.sizeOfHeapCommit;
                }

                set
                {
                    this.sizeOfHeapCommit = value;
                }
            }

            /// <summary>
            /// 获取或设置加载器标志
            /// </summary>
            public uint LoaderFlags
            {
                get
                {
                    return this.loaderFlags;
                }

                set
                {
                    this.loaderFlags = value;
                }
            }

            /// <summary>
            /// 获取或设置数据目录
            /// </summary>
            public uint NumberOfRvaAndSizes
            {
                get
                {
                    return this.numberOfRvaAndSizes;
                }

                set
                {
                    this.numberOfRvaAndSizes = value;
                }
            }

            /// <summary>
            /// 获取或设置数据目录
            /// </summary>
            public ImageDataDirectory[] DataDirectory
            {
                get
                {
                    return this.dataDirectory;
                }

                set
                {
                    this.dataDirectory = new ImageDataDirectory[IMAGE_NUMBEROF_DIRECTORY_ENTRIES];
                    Array.Copy(value, dataDirectory, value.Length);
                }
            }
        }

        #endregion

        #region 32位映像NT头

        /// <summary>
        /// 32位映像NT头
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ImageNtHeader32
        {
            /// <summary>
            /// 签名
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint signature;

            /// <summary>
            /// 映像文件头
            /// </summary>
            private ImageFileHeader fileHeader;

            /// <summary>
            /// 32位映像可选头
            /// </summary>
            private ImageOptionalHeader32 optionalHeader;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static ImageNtHeader32 Empty
            {
                get
                {
                    return new ImageNtHeader32
                    {
                        Signature = 0,
                        FileHeader = ImageFileHeader.Empty,
                        OptionalHeader = ImageOptionalHeader32.Empty,
                    };
                }
            }

            /// <summary>
            /// 获取或设置签名
            /// </summary>
            public uint Signature
            {
                get
                {
                    return this.signature;
                }

                set
                {
                    this.signature = value;
                }
            }

            /// <summary>
            /// 获取或设置映像文件头
            /// </summary>
            public ImageFileHeader FileHeader
            {
                get
                {
                    return this.fileHeader;
                }

                set
                {
                    this.fileHeader = value;
                }
            }

            /// <summary>
            /// 获取或设置32位映像可选头
            /// </summary>
            public ImageOptionalHeader32 OptionalHeader
            {
                get
                {
                    return this.optionalHeader;
                }

                set
                {
                    this.optionalHeader = value;
                }
            }
        }

        #endregion

        #region 安全标识权限

        /// <summary>
        /// 安全标识权限
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SidIdentifierAuthority
        {
            /// <summary>
            /// 值
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6, ArraySubType = UnmanagedType.U1)]
            private byte[] value;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static SidIdentifierAuthority Empty
            {
                get
                {
                    return new SidIdentifierAuthority { Value = new byte[0] };
                }
            }

            /// <summary>
            /// 获取或设置值
            /// </summary>
            public byte[] Value
            {
                get
                {
                    return this.value;
                }

                set
                {
                    this.value = InteropHelper.GetFixedLengthBuffer<byte>(value, 6);
                }
            }
        }

        #endregion

        #region 安全标识头

        /// <summary>
        /// 安全标识头
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SidHeader
        {
            /// <summary>
            /// 版本
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            private byte revision;

            /// <summary>
            /// 安全标识权限数量
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            private byte subAuthorityCount;

            /// <summary>
            /// 安全标识权限
            /// </summary>
            private SidIdentifierAuthority identifierAuthority;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static SidHeader Empty
            {
                get
                {
                    return new SidHeader
                    {
                        Revision = 0,
                        SubAuthorityCount = 0,
                        IdentifierAuthority = SidIdentifierAuthority.Empty,
                    };
                }
            }

            /// <summary>
            /// 获取或设置版本
            /// </summary>
            public byte Revision
            {
                get
                {
                    return this.revision;
                }

                set
                {
                    this.revision = value;
                }
            }

            /// <summary>
            /// 获取或设置安全标识权限数量
            /// </summary>
            public byte SubAuthorityCount
            {
                get
                {
                    return this.subAuthorityCount;
                }

                set
                {
                    this.subAuthorityCount = value;
                }
            }

            /// <summary>
            /// 获取或设置安全标识权限
            /// </summary>
            public SidIdentifierAuthority IdentifierAuthority
            {
                get
                {
                    return this.identifierAuthority;
                }

                set
                {
                    this.identifierAuthority = value;
                }
            }
        }

        #endregion

        #region Sid安全标识

        /// <summary>
        /// Sid安全标识
        /// </summary>
        public class Sid
        {
            /// <summary>
            /// 从进程句柄指针获取Sid安全标识
            /// </summary>
            /// <param name="ptr">指针</param>
            /// <returns>从句柄获取的Sid</returns>
            public static Sid FromPtr(IntPtr ptr)
            {
                int sidHeaderSize = Marshal.SizeOf(typeof(SidHeader));
                SidHeader sidHeader = InteropHelper.PtrToStructure<SidHeader>(ptr);
                int subAuthorityCount = sidHeader.SubAuthorityCount;
                uint[] subAuthority = subAuthorityCount <= 0
                    ? new uint[0]
                        : InteropHelper.PtrToStructures<uint>(ptr + sidHeaderSize, subAuthorityCount).ToArray();
                subAuthority = subAuthority == null ? new uint[0] : subAuthority;
                Sid sid = new Sid
                {
                    revision = sidHeader.Revision,
                    identifierAuthority = sidHeader.IdentifierAuthority,
                    subAuthority = subAuthority,
                };
                return sid;
            }

            /// <summary>
            /// 版本(Sid头1)
            /// </summary>
            private byte revision;

            /// <summary>
            /// 安全标识权限(Sid头2)
            /// </summary>
            private SidIdentifierAuthority identifierAuthority = SidIdentifierAuthority.Empty;

            /// <summary>
            ///  可变长度的安全标识符权限(Sid头3)的序列
            /// </summary>
            private uint[] subAuthority = new uint[0];
        }

        #endregion

        #region 安全标识和属性

        /// <summary>
        /// 安全标识和属性
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SidAndAttributes
        {
            /// <summary>
            /// Sid
            /// </summary>
            private IntPtr sid;

            /// <summary>
            /// 属性
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint attributes;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static SidAndAttributes Empty
            {
                get
                {
                    return new SidAndAttributes { Sid = IntPtr.Zero, Attributes = 0 };
                }
            }

            /// <summary>
            /// 获取或设置Sid
            /// </summary>
            public IntPtr Sid
            {
                get
                {
                    return this.sid;
                }

                set
                {
                    this.sid = value;
                }
            }

            /// <summary>
            /// 获取或设置属性
            /// </summary>
            public uint Attributes
            {
                get
                {
                    return this.attributes;
                }

                set
                {
                    this.attributes = value;
                }
            }
        }

        #endregion

        #region 重叠结构体虚体偏移变量

        /// <summary>
        /// 重叠结构体虚体偏移变量
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct OverlappedDummyOffset
        {
            /// <summary>
            /// 起始地址
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint offset;

            /// <summary>
            /// 偏移地址
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            private uint offsetHigh;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static OverlappedDummyOffset Empty
            {
                get
                {
                    return new OverlappedDummyOffset { Offset = 0, OffsetHigh = 0 };
                }
            }

            /// <summary>
            /// 获取或设置起始地址
            /// </summary>
            public uint Offset
            {
                get
                {
                    return this.offset;
                }

                set
                {
                    this.offset = value;
                }
            }

            /// <summary>
            /// 获取或设置偏移地址
            /// </summary>
            public uint OffsetHigh
            {
                get
                {
                    return this.offsetHigh;
                }

                set
                {
                    this.offsetHigh = value;
                }
            }
        }

        #endregion

        #region 重叠结构体虚体

        /// <summary>
        /// 重叠结构体虚体
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct OverlappedDummy
        {
            /// <summary>
            /// 偏移地址
            /// </summary>
            [FieldOffset(0)]
            private OverlappedDummyOffset offset;

            /// <summary>
            /// 偏移指针
            /// </summary>
            [FieldOffset(0)]
            private IntPtr pointer;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static OverlappedDummy Empty
            {
                get
                {
                    return new OverlappedDummy { Offset = OverlappedDummyOffset.Empty, Pointer = IntPtr.Zero, };
                }
            }

            /// <summary>
            /// 获取或设置偏移地址
            /// </summary>
            public OverlappedDummyOffset Offset
            {
                get
                {
                    return this.offset;
                }

                set
                {
                    this.offset = value;
                }
            }

            /// <summary>
            /// 获取或设置偏移指针
            /// </summary>
            public IntPtr Pointer
            {
                get
                {
                    return this.pointer;
                }

                set
                {
                    this.pointer = value;
                }
            }
        }

        #endregion

        #region 重叠结构体

        /// <summary>
        /// 重叠结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Overlapped
        {
            /// <summary>
            /// 状态
            /// </summary>
            private UIntPtr internalState;

            /// <summary>
            /// 状态高位
            /// </summary>
            private UIntPtr internalStateHigh;

            /// <summary>
            /// 虚体
            /// </summary>
            private OverlappedDummy dummy;

            /// <summary>
            /// 事件句柄
            /// </summary>
            private IntPtr eventHandle;

            /// <summary>
            /// 获取空实体
            /// </summary>
            public static Overlapped Empty
            {
                get
                {
                    return new Overlapped
                    {
                        InternalState = UIntPtr.Zero,
                        InternalStateHigh = UIntPtr.Zero,
                        Dummy = OverlappedDummy.Empty,
                        EventHandle = IntPtr.Zero,
                    };
                }
            }

            /// <summary>
            /// 获取或设置状态
            /// </summary>
            public UIntPtr InternalState
            {
                get
                {
                    return this.internalState;
                }

                set
                {
                    this.internalState = value;
                }
            }

            /// <summary>
            /// 获取或设置状态高位
            /// </summary>
            public UIntPtr InternalStateHigh
            {
                get
                {
                    return this.internalStateHigh;
                }

                set
                {
                    this.internalStateHigh = value;
                }
            }

            /// <summary>
            /// 获取或设置虚体
            /// </summary>
            public OverlappedDummy Dummy
            {
                get
                {
                    return this.dummy;
                }

                set
                {
                    this.dummy = value;
                }
            }

            /// <summary>
            /// 事件句柄
            /// </summary>
            public IntPtr EventHandle
            {
                get
                {
                    return this.eventHandle;
                }

                set
                {
                    this.eventHandle = value;
                }
            }
        }

        #endregion
        #endregion
    }
}
