/*
 * Defines the managed copies of unmanaged quality-control structures: per-file and per-channel
 * control status, result confirmations, per-channel results, parameter limits and the L-J
 * single-file setup command. Each struct keeps private fields in the order and sizes the unmanaged
 * layout expects, with enums and ints sent as 4-byte integers and text as inline byte buffers.
 * Public properties turn strings into those buffers with the inherited GetBytes and back with
 * GetString. Array properties hand the marshaler a buffer of the declared element count and copy
 * the caller's items to its front, but they leave the matching valid-count field unchanged, so
 * callers set both. Each static Empty property builds its instance through the setters so that
 * buffers are allocated, whereas default(...) leaves every array field null.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Libcommport
{
    /// <summary>
    /// 数据传送关联的非托管类型和函数
    /// </summary>
    public partial class DataTransNativeMethods : CommportGenericNativeDefine
    {
        /// <summary>
        /// 常规质控 文件每个Channel相关
        /// </summary>
        public struct CommonQCControlStatusFileDetail
        {
            /// <summary>
            /// 文件号 从1开始
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int fileNo;

            /// <summary>
            /// Marshaled as a 4-byte integer, so the unmanaged side receives the enum's numeric
            /// value; renumbering QcLevel changes what is sent.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private QcLevel level;

            [MarshalAs(UnmanagedType.I4)]
            private OutOfControlStatus outOfControlStatus;

            [MarshalAs(UnmanagedType.I4)]
            private OutOfControlAction outOfControlAction;

            /// <summary>
            /// Held inline as exactly 32 bytes. The marshaler rejects an embedded array whose
            /// length differs from SizeConst, so assign it only through LotNo, whose setter builds
            /// the buffer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] lotNo;

            /// <summary>
            /// Also 32 bytes inline. Like lotNo, it is written only by its property setter.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] analyzeMode;

            /// <summary>
            /// Tells how many of the ten countChannelInfo slots hold real entries. It has no
            /// MarshalAs but still travels as a 4-byte int, and the CountChannelInfo setter does
            /// not update it.
            /// </summary>
            private int countChannelInfoValidCount;

            /// <summary>
            /// Ten structs laid inline. Unused slots still take their full space in the layout,
            /// which is why the count above is needed to tell real entries from filler.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            private CommonQCControlStatuscCountChannelInfo[] countChannelInfo;

            /// <summary>
            /// 保留字段
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve1;

            /// <summary>
            /// 保留字段
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve2;

            /// <summary>
            /// 保留字段
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve3;

            /// <summary>
            /// 保留字段
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve4;

            /// <summary>
            /// A fresh instance is built on every read, so callers can change the buffers of one
            /// Empty value without affecting the next.
            /// </summary>
            public static CommonQCControlStatusFileDetail Empty
            {
                get
                {
                    // Each string goes through its setter, so every byte buffer is allocated.
                    // CountChannelInfo is given a zero-length array, which its setter passes to
                    // GetFixedLengthBuffer with size 10.
                    return new CommonQCControlStatusFileDetail
                    {
                        FileNo = 0,
                        QcLevel = QcLevel.QCLEVEL_NORMAL,
                        OutOfControlStatus = OutOfControlStatus.OutOfControlStatus_None,
                        OutOfControlAction = OutOfControlAction.OutOfControlAction_None,
                        LotNo = string.Empty,
                        AnalyzeMode = string.Empty,
                        CountChannelInfoValidCount = 0,
                        CountChannelInfo = new CommonQCControlStatuscCountChannelInfo[0],
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Reserve3 = string.Empty,
                        Reserve4 = string.Empty
                    };
                }
            }

            /// <summary>
            /// 文件号 从1开始
            /// </summary>
            public int FileNo
            {
                get { return this.fileNo; }
                set { this.fileNo = value; }
            }

            /// <summary>
            /// The property shares its name with its enum type. The C# rule for a member named like
            /// its type lets Empty still resolve QcLevel.QCLEVEL_NORMAL to the enum member.
            /// </summary>
            public QcLevel QcLevel
            {
                get { return this.level; }
                set { this.level = value; }
            }

            public OutOfControlStatus OutOfControlStatus
            {
                get { return this.outOfControlStatus; }
                set { this.outOfControlStatus = value; }
            }

            public OutOfControlAction OutOfControlAction
            {
                get { return this.outOfControlAction; }
                set { this.outOfControlAction = value; }
            }


            /// <summary>
            /// The getter decodes whatever bytes are stored. The setter replaces the whole buffer
            /// with GetBytes output for length CRP_FLAG_COUNT, and that length has to equal the 32
            /// declared on the field for marshaling to succeed.
            /// </summary>
            public string LotNo
            {
                get { return GetString(this.lotNo); }
                set { this.lotNo = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Works the same way as LotNo: text is in and out, and the 32-byte field is rebuilt on
            /// every set.
            /// </summary>
            public string AnalyzeMode
            {
                get { return GetString(this.analyzeMode); }
                set { this.analyzeMode = GetBytes(value, CRP_FLAG_COUNT); }
            }


            /// <summary>
            /// The unmanaged side cannot infer this count from the array, because the array always
            /// has ten slots. After assigning CountChannelInfo, set this to the number of real
            /// entries.
            /// </summary>
            public int CountChannelInfoValidCount
            {
                get { return this.countChannelInfoValidCount; }
                set { this.countChannelInfoValidCount = value; }
            }

            /// <summary>
            /// Returns the stored array itself, not a copy. Copies of this struct share that array,
            /// so an element changed through one copy shows in every copy.
            /// </summary>
            public CommonQCControlStatuscCountChannelInfo[] CountChannelInfo
            {
                get { return this.countChannelInfo; }
                // Passes 10 to InteropHelper.GetFixedLengthBuffer so the array matches the field's
                // SizeConst. CountChannelInfoValidCount is left as it was.
                set { this.countChannelInfo = InteropHelper.GetFixedLengthBuffer(value, 10); }
            }


            /// <summary>
            /// 保留字段
            /// </summary>
            public string Reserve1
            {
                // Reserve1 through Reserve4 carry no data this code reads. Their setters exist so
                // that Empty can allocate the 32-byte buffers the layout requires.
                get { return GetString(this.reserve1); }
                set { this.reserve1 = GetBytes(value, CRP_FLAG_COUNT); }
            }


            /// <summary>
            /// 保留字段
            /// </summary>
            public string Reserve2
            {
                get { return GetString(this.reserve2); }
                set { this.reserve2 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 保留字段
            /// </summary>
            public string Reserve3
            {
                get { return GetString(this.reserve3); }
                set { this.reserve3 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 保留字段
            /// </summary>
            public string Reserve4
            {
                get { return GetString(this.reserve4); }
                set { this.reserve4 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            #region Object overrides
            /// <summary>
            /// 重写ToString方法
            /// </summary>
            /// <returns>状态</returns>
            public override string ToString()
            { return string.Format(System.Globalization.CultureInfo.CurrentCulture, "CommonQCControlStatusFileDetail(FileNo={0})", this.FileNo); }
            #endregion
        }

        /// <summary>
        /// 常规质控 文件每个Channel相关
        /// </summary>
        public struct CommonQCControlStatuscCountChannelInfo
        {
            /// <summary>
            /// 计数Channel
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private ChannelType countChannelType;

            /// <summary>
            /// The status for this one channel, kept apart from the file-level status in
            /// CommonQCControlStatusFileDetail.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private OutOfControlStatus outOfControlStatus;

            /// <summary>
            /// The four reserve buffers only pad the layout. Each must still be 32 bytes when
            /// marshaled.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve1;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve2;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve3;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve4;

            /// <summary>
            /// The unmanaged side sees ChannelType.DEFAULT and OutOfControlStatus_None. Those are
            /// the values the ten padding slots of a file detail get when built from Empty.
            /// </summary>
            public static CommonQCControlStatuscCountChannelInfo Empty
            {
                get
                {
                    // Each reserve buffer is allocated through its setter, so the marshaler finds
                    // all four at their declared length.
                    return new CommonQCControlStatuscCountChannelInfo
                    {
                        CountChannelType = ChannelType.DEFAULT,
                        OutOfControlStatus = OutOfControlStatus.OutOfControlStatus_None,
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Reserve3 = string.Empty,
                        Reserve4 = string.Empty
                    };
                }
            }

            /// <summary>
            /// 计数Channel
            /// </summary>
            public ChannelType CountChannelType
            {
                // A plain pass-through. No range check is made on the enum value.
                get { return this.countChannelType; }
                set { this.countChannelType = value; }
            }

            public OutOfControlStatus OutOfControlStatus
            {
                get { return this.outOfControlStatus; }
                set { this.outOfControlStatus = value; }
            }

            /// <summary>
            /// Built with CRP_FLAG_COUNT like the file-level reserves, against a 32-byte SizeConst.
            /// </summary>
            public string Reserve1
            {
                get { return GetString(this.reserve1); }
                set { this.reserve1 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            public string Reserve2
            {
                get { return GetString(this.reserve2); }
                set { this.reserve2 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            public string Reserve3
            {
                get { return GetString(this.reserve3); }
                set { this.reserve3 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            public string Reserve4
            {
                get { return GetString(this.reserve4); }
                set { this.reserve4 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            #region Object overrides
            /// <summary>
            /// 重写ToString方法
            /// </summary>
            /// <returns>状态</returns>
            public override string ToString()
            { return string.Format(System.Globalization.CultureInfo.CurrentCulture, "CommonQCControlStatuscCountChannelInfo(CountChannelType={0}, OutOfControlStatus={1})", this.CountChannelType, this.OutOfControlStatus); }
            #endregion
        }

        /// <summary>
        /// 收到质控结果处理结果后会返回给下位机的结果
        /// </summary>
        public struct EvtConfirmQcrResult
        {
            /// <summary>
            /// 唯一ID
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
            private byte[] innerID;

            /// <summary>
            /// 文件号 从1开始
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int fileNo;

            /// <summary>
            /// NativeDateTime is embedded by value, so its own fields sit inline between fileNo and
            /// serialno in the unmanaged layout.
            /// </summary>
            private NativeDateTime testDateTime;

            /// <summary>
            /// 样本序列号
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            private byte[] serialno;

            /// <summary>
            /// 保留字段
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve1;

            /// <summary>
            /// 保留字段
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve2;

            /// <summary>
            /// 保留字段
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve3;

            /// <summary>
            /// Uses NativeDateTime.Empty for the time, so the date part is built the same way as
            /// the rest rather than left at its default.
            /// </summary>
            public static EvtConfirmQcrResult Empty
            {
                get
                {
                    // All seven properties are set, so InnerId, Serialno and the three reserves
                    // get buffers of 40, 64 and CRP_FLAG_COUNT bytes.
                    return new EvtConfirmQcrResult 
                    { 
                        InnerId = string.Empty,
                        FileNo = 0,
                        TestDateTime = NativeDateTime.Empty, 
                        Serialno = string.Empty, 
                        Reserve1 = string.Empty, 
                        Reserve2 = string.Empty, 
                        Reserve3 = string.Empty
                    };
                }
            }

            /// <summary>
            /// 唯一ID
            /// </summary>
            public string InnerId
            {
                // Passes an explicit 40, not CRP_FLAG_COUNT, so the buffer matches this field's
                // 40-byte SizeConst.
                get { return GetString(this.innerID); }
                set { this.innerID = GetBytes(value, 40); }
            }

            /// <summary>
            /// 文件号 从1开始
            /// </summary>
            public int FileNo
            {
                // A plain pass-through. A zero written here is sent as zero, with no check against
                // the numbering from 1.
                get { return this.fileNo; }
                set { this.fileNo = value; }
            }

            public NativeDateTime TestDateTime
            {
                get { return this.testDateTime; }
                set { this.testDateTime = value; }
            }


            /// <summary>
            /// 样本序列号
            /// </summary>
            public string Serialno
            {
                // Uses an explicit 64 to match the field's SizeConst. Longer text is shaped by
                // GetBytes, not here.
                get { return GetString(this.serialno); }
                set { this.serialno = GetBytes(value, 64); }
            }

            /// <summary>
            /// 保留字段
            /// </summary>
            public string Reserve1
            {
                get { return GetString(this.reserve1); }
                set { this.reserve1 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 保留字段
            /// </summary>
            public string Reserve2
            {
                get { return GetString(this.reserve2); }
                set { this.reserve2 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 保留字段
            /// </summary>
            public string Reserve3
            {
                get { return GetString(this.reserve3); }
                set { this.reserve3 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            #region Object overrides
            /// <summary>
            /// 重写ToString方法
            /// </summary>
            /// <returns>状态</returns>
            public override string ToString()
            { return string.Format(System.Globalization.CultureInfo.CurrentCulture, "EvtConfirmQcrResult(InnerId={0}, FileNo={1}, TestDateTime={2}, Serialno={3}, Reserve1={4}, Reserve2={5}, Reserve3={6})", this.InnerId, this.FileNo, this.TestDateTime, this.Serialno, this.Reserve1, this.Reserve2, this.Reserve3); }
            #endregion
        }

        /// <summary>
        /// Count通道质控结果
        /// </summary>
        public struct CommonChannelQcr
        {
            /// <summary>
            /// The channel that the embedded parameter block below belongs to.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private ChannelType channelType;

            /// <summary>
            /// CommonCtrParam is embedded by value, so its whole layout sits inline in each of the
            /// ten slots of CommonChannelsQcr.
            /// </summary>
            private CommonCtrParam channelParam;

            /// <summary>
            /// Used as the filler for unused slots of CommonChannelsQcr, so its field values are
            /// what the unmanaged side reads for those slots.
            /// </summary>
            public static CommonChannelQcr Empty
            {
                get 
                { 
                    // ChannelParam takes CommonCtrParam.Empty, so its nested buffers are set up by
                    // that type's own Empty.
                    return new CommonChannelQcr
                    {
                        ChannelType = ChannelType.DEFAULT,
                        ChannelParam = CommonCtrParam.Empty
                    };
                }
            }

            public ChannelType ChannelType
            {
                get { return this.channelType; }
                set { this.channelType = value; }
            }

            public CommonCtrParam ChannelParam
            {
                get { return this.channelParam; }
                set { this.channelParam = value; }
            }
        }

        /// <summary>
        /// Channels质控结果
        /// </summary>
        public struct CommonChannelsQcr
        {
            /// <summary>
            /// Tells how many of the ten channelsParam slots are real. The ChannelsParam setter
            /// leaves it untouched.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int validCount;

            /// <summary>
            /// Always ten CommonChannelQcr inline. Shorter input is padded by the setter below.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            private CommonChannelQcr[] channelsParam;

            /// <summary>
            /// Builds ten Empty channel slots through the ChannelsParam setter, with ValidCount 0.
            /// </summary>
            public static CommonChannelsQcr Empty
            {
                get
                {
                    // The zero-length ChannelsParam array is not stored as given. The setter turns
                    // it into ten CommonChannelQcr.Empty slots.
                    return new CommonChannelsQcr
                    {
                        ValidCount = 0,
                        ChannelsParam = new CommonChannelQcr[0]
                    };
                }
            }

            public int ValidCount
            {
                get { return this.validCount; }
                set { this.validCount = value; }
            }

            /// <summary>
            /// The getter returns the live ten-slot array. Elements changed through it change this
            /// struct's data directly.
            /// </summary>
            public CommonChannelQcr[] ChannelsParam
            {
                get { return this.channelsParam; }
                set 
                {
                    // Replaces the field before copying. CommonChannelQcr.Empty is read once and
                    // that one value is copied into all ten slots, whereas Limits calls Empty
                    // separately for each slot.
                    this.channelsParam = Enumerable.Repeat<CommonChannelQcr>(DataTransNativeMethods.CommonChannelQcr.Empty, 10).ToArray();
                    // Copies the input to the front. With 3 items, slots 0-2 come from value and
                    // slots 3-9 stay Empty. More than 10 items makes Array.Copy throw
                    // ArgumentException, and null throws on value.Length; either way the field has
                    // already been reset to ten Empty slots.
                    Array.Copy(value, this.channelsParam, value.Length);
                }
            }
        }

        /// <summary>
        /// 常规质控 结果文件详情
        /// </summary>
        public struct EvtCommonQcr
        {
            /// <summary>
            /// 结果通讯数据信息
            /// </summary>
            private CommonQcrInfo info;

            /// <summary>
            /// channels质控结果
            /// </summary>
            private CommonChannelsQcr result;

            /// <summary>
            /// 试剂相关信息
            /// </summary>
            private CommonCtrReagentInfo reagent;

            /// <summary>
            /// Combines the three Empty parts, so Result holds ten padded channel slots with
            /// ValidCount 0.
            /// </summary>
            public static EvtCommonQcr Empty
            {
                get
                {
                    // Each nested value comes from that type's own Empty, so its buffers are
                    // allocated by its own setters.
                    return new EvtCommonQcr
                    {
                        Info = CommonQcrInfo.Empty,
                        Result = CommonChannelsQcr.Empty,
                        Reagent = CommonCtrReagentInfo.Empty
                    };
                }
            }


            /// <summary>
            /// 结果通讯数据信息
            /// </summary>
            public CommonQcrInfo Info
            {
                // Info, Result and Reagent are structs, so the getters return copies. To change a
                // nested field, read the value, modify it and assign it back.
                get { return this.info; }
                set { this.info = value; }
            }

            /// <summary>
            /// channels质控结果
            /// </summary>
            public CommonChannelsQcr Result
            {
                get { return this.result; }
                set { this.result = value; }
            }

            /// <summary>
            /// 试剂相关信息
            /// </summary>
            public CommonCtrReagentInfo Reagent
            {
                get { return this.reagent; }
                set { this.reagent = value; }
            }

            #region Object overrides
            /// <summary>
            /// 重写ToString方法
            /// </summary>
            /// <returns>状态</returns>
            public override string ToString()
            { return string.Format(System.Globalization.CultureInfo.CurrentCulture, "EvtCommonQcr(Info={0})", this.Info); }
            #endregion
        }

        /// <summary>
        /// 常规质控参数限制
        /// </summary>
        public struct CommonQcParamLimit
        {
            /// <summary>
            /// 是否测量
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private CommonValue enable;

            /// <summary>
            /// 参数名称
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] param;

            /// <summary>
            /// 单位
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] unit;

            /// <summary>
            /// 参考值
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] refValue;

            /// <summary>
            /// (+-)限制
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] limitValue;

            /// <summary>
            /// 编辑标志
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private RefLimitFlag editFlag;

            /// <summary>
            /// 保留字段
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve1;

            /// <summary>
            /// 保留字段
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve2;

            /// <summary>
            /// 保留字段
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve3;

            /// <summary>
            /// 保留字段
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve4;

            /// <summary>
            /// Enable false stores COMMONVALUE_NO and EditFlag is RefLimitFlag.None. Every text
            /// field gets its buffer through its setter.
            /// </summary>
            public static CommonQcParamLimit Empty
            {
                get
                {
                    return new CommonQcParamLimit
                    {
                        Enable = false,
                        Param = string.Empty,
                        Unit = string.Empty,
                        RefValue = string.Empty,
                        LimitValue = string.Empty,
                        EditFlag = RefLimitFlag.None,
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Reserve3 = string.Empty,
                        Reserve4 = string.Empty
                    };
                }
            }

            /// <summary>
            /// Translates between bool and the CommonValue enum used in the unmanaged layout.
            /// </summary>
            public bool Enable
            {
                // Only COMMONVALUE_YES reads as true. COMMONVALUE_NO, and any other raw value
                // received from unmanaged code, reads as false.
                get { return this.enable == CommonValue.COMMONVALUE_YES ? true : false; }
                // Writing false always stores COMMONVALUE_NO, so reading an unrecognized value and
                // writing it back turns it into NO.
                set { this.enable = value ? CommonValue.COMMONVALUE_YES : CommonValue.COMMONVALUE_NO; }
            }

            /// <summary>
            /// 参数名称
            /// </summary>
            public string Param
            {
                // The helpers are called through GenericNativeDefine by name, with the same
                // CRP_FLAG_COUNT length as the other 32-byte text fields.
                get { return GenericNativeDefine.GetString(this.param); }
                set { this.param = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 单位
            /// </summary>
            public string Unit
            {
                get { return GenericNativeDefine.GetString(this.unit); }
                set { this.unit = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 参考值
            /// </summary>
            public string RefValue
            {
                // The reference value is kept as text, not as a number. Any arithmetic on it needs
                // parsing by the caller.
                get { return GenericNativeDefine.GetString(this.refValue); }
                set { this.refValue = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// (+-)限制
            /// </summary>
            public string LimitValue
            {
                // The limit is text too, sent exactly as given and never checked against RefValue
                // here.
                get { return GenericNativeDefine.GetString(this.limitValue); }
                set { this.limitValue = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 编辑标志
            /// </summary>
            public RefLimitFlag EditFlag
            {
                // A plain pass-through of the RefLimitFlag value.
                get { return this.editFlag; }
                set { this.editFlag = value; }
            }

            /// <summary>
            /// 保留字段
            /// </summary>
            public string Reserve1
            {
                // The reserves are allocated by Empty so that each inline 32-byte slot is present
                // when marshaled.
                get { return GenericNativeDefine.GetString(this.reserve1); }
                set { this.reserve1 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 保留字段
            /// </summary>
            public string Reserve2
            {
                get { return GenericNativeDefine.GetString(this.reserve2); }
                set { this.reserve2 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 保留字段
            /// </summary>
            public string Reserve3
            {
                get { return GenericNativeDefine.GetString(this.reserve3); }
                set { this.reserve3 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 保留字段
            /// </summary>
            public string Reserve4
            {
                get { return GenericNativeDefine.GetString(this.reserve4); }
                set { this.reserve4 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }
        }

        /// <summary>
        /// 常规质控 Channel相关
        /// </summary>
        public struct CommonQcChannelLimitInfo
        {
            /// <summary>
            /// 检测数据有效个数limits[]
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int validCount;

            /// <summary>
            /// Channel类型
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private ChannelType channelType;

            /// <summary>
            /// Channle检测数据
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 120)]
            private CommonQcParamLimit[] limits;

            /// <summary>
            /// 保留字段
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve1;

            /// <summary>
            /// 保留字段
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve2;

            /// <summary>
            /// 保留字段
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve3;

            /// <summary>
            /// 保留字段
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve4;

            /// <summary>
            /// By the declared sizes, one instance is 31,816 bytes of unmanaged memory. That is 4
            /// for validCount, 4 for channelType, 120 × 264 for limits and 4 × 32 for the reserves.
            /// Each CommonQcParamLimit is 4 + 4 × 32 + 4 + 4 × 32 = 264 bytes.
            /// </summary>
            public static CommonQcChannelLimitInfo Empty
            {
                get
                {
                    // The zero-length Limits array is expanded by its setter into 120 Empty
                    // entries, so the layout is complete while ValidCount stays 0.
                    return new CommonQcChannelLimitInfo
                    {
                        ValidCount = 0,
                        ChannelType = ChannelType.DEFAULT,
                        Limits = new CommonQcParamLimit[0],
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Reserve3 = string.Empty,
                        Reserve4 = string.Empty
                    };
                }
            }

            /// <summary>
            /// 检测数据有效个数limits[]
            /// </summary>
            public int ValidCount
            {
                // Must be set by the caller to the number of real entries. Assigning Limits does
                // not change it.
                get { return this.validCount; }
                set { this.validCount = value; }
            }

            /// <summary>
            /// Channel类型
            /// </summary>
            public ChannelType ChannelType
            {
                // A plain pass-through of the channel type for this block of limits.
                get { return this.channelType; }
                set { this.channelType = value; }
            }

            /// <summary>
            /// Channle检测数据
            /// </summary>
            public CommonQcParamLimit[] Limits
            {
                // Returns the live 120-slot array, so edits to its elements change this struct
                // directly.
                get { return this.limits; }
                // Builds 120 slots, calling CommonQcParamLimit.Empty once per slot so each slot
                // has its own byte buffers, then copies value to the front. For example, 5 limits
                // fill slots 0-4 and 115 slots stay Empty. More than 120 makes Array.Copy throw,
                // and null throws on value.Length. The field is assigned only after the copy, so a
                // failed set keeps the old array.
                set { var buffer = Enumerable.Range(0, 120).Select(i => CommonQcParamLimit.Empty).ToArray(); Array.Copy(value, buffer, value.Length); this.limits = buffer; }
            }

            /// <summary>
            /// 保留字段
            /// </summary>
            public string Reserve1
            {
                // Each reserve is allocated with CRP_FLAG_COUNT bytes to fill its 32-byte inline
                // slot.
                get { return GenericNativeDefine.GetString(this.reserve1); }
                set { this.reserve1 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 保留字段
            /// </summary>
            public string Reserve2
            {
                get { return GenericNativeDefine.GetString(this.reserve2); }
                set { this.reserve2 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 保留字段
            /// </summary>
            public string Reserve3
            {
                get { return GenericNativeDefine.GetString(this.reserve3); }
                set { this.reserve3 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 保留字段
            /// </summary>
            public string Reserve4
            {
                get { return GenericNativeDefine.GetString(this.reserve4); }
                set { this.reserve4 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }
        }

        /// <summary>
        /// 设置常规质控L-J单个文件结构
        /// </summary>
        public partial struct CmdSetCommonQcLjSingleFile
        {
            /// <summary>
            /// A 64-byte inline buffer, filled by SerialNo with an explicit length of 64.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.I1)]
            private byte[] serialno;

            /// <summary>
            /// A 32-byte inline buffer, set through LotNo.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] lotNo;

            /// <summary>
            /// The expiry is kept as text in 32 bytes. No date parsing or validation happens here.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] expDate;

            /// <summary>
            /// 128 bytes inline. The field keeps the spelling opearator, and its property is
            /// spelled the same way.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] opearator;

            /// <summary>
            /// 128 bytes inline, set through SampleId with an explicit 128.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] sampleId;

            /// <summary>
            /// 预留
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] transNo;

            /// <summary>
            /// A 32-byte inline buffer, set through Am.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] am;

            /// <summary>
            /// Sent as a 4-byte integer. Empty uses SAMPLEMODE_INVALID.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private SampleMode sm;

            /// <summary>
            /// Sent as a 4-byte integer. Empty uses BLOODMODE_INVALID.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private BloodMode bm;

            /// <summary>
            /// Empty gives this a non-zero default. Nothing in this file links it to currentNo.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int total;

            /// <summary>
            /// A 4-byte integer, set to 0 by Empty.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int currentNo;

            /// <summary>
            /// Uses CommonValue instead of a bool so that it matches the 4-byte unmanaged field.
            /// Empty sets it through a bool property.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private CommonValue useable;

            /// <summary>
            /// 文件号 从1开始
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int fileNo;

            /// <summary>
            /// The QC level this file applies to, sent as a 4-byte integer.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private QcLevel level;

            /// <summary>
            /// The QC type, sent as a 4-byte integer. Empty sets QCTYPE_LJ.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private QcType type;

            /// <summary>
            /// The subject type, sent as a 4-byte integer.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private QcSubjectType subType;

            /// <summary>
            /// 保留字段
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve1;

            /// <summary>
            /// 保留字段
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve2;

            /// <summary>
            /// 保留字段
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve3;

            /// <summary>
            /// 保留字段
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve4;

            /// <summary>
            /// Tells how many of the ten channelsLimitInfo slots are real. The unmanaged side
            /// cannot learn this from the fixed-size array.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int channelValidCount;

            /// <summary>
            /// Ten CommonQcChannelLimitInfo laid inline, each 31,816 bytes, so this array alone
            /// takes 318,160 bytes when the command is marshaled.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            private CommonQcChannelLimitInfo[] channelsLimitInfo;

            /// <summary>
            /// This default is not all zeros. Total is 372, Level is QCLEVEL_MIDDLE, QcType is
            /// QCTYPE_LJ and SubType is QCSUBJECTTYPE_QUAVITO_6D, so code that tests for an empty
            /// command cannot look for zeros.
            /// </summary>
            public static CmdSetCommonQcLjSingleFile Empty
            {
                // Builds a new instance on every read, with all buffers allocated through the
                // property setters.
                get
                {
                    // ChannelsLimitInfo receives a zero-length array and ChannelValidCount is 0,
                    // so no channel limits are sent unless the caller supplies them.
                    return new CmdSetCommonQcLjSingleFile
                    {
                        SerialNo = string.Empty,
                        LotNo = string.Empty,
                        ExpDate = string.Empty,
                        Opearator = string.Empty,
                        SampleId = string.Empty,
                        TransNo = string.Empty,
                        Am = string.Empty,
                        Sm = SampleMode.SAMPLEMODE_INVALID,
                        Bm = BloodMode.BLOODMODE_INVALID,
                        Total = 372,
                        CurrentNo = 0,
                        Useable = false,
                        FileNo = 0,
                        Level = QcLevel.QCLEVEL_MIDDLE,
                        QcType = QcType.QCTYPE_LJ,
                        SubType = QcSubjectType.QCSUBJECTTYPE_QUAVITO_6D,
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Reserve3 = string.Empty,
                        Reserve4 = string.Empty,
                        ChannelValidCount = 0,
                        ChannelsLimitInfo = new CommonQcChannelLimitInfo[0]
                    };
                }
            }

            /// <summary>
            /// Uses an explicit 64 for both the setter's length and the field's SizeConst.
            /// </summary>
            public string SerialNo
            {
                get { return GenericNativeDefine.GetString(this.serialno); }
                set { this.serialno = GenericNativeDefine.GetBytes(value, 64); }
            }

            /// <summary>
            /// Uses CRP_FLAG_COUNT for a field declared as 32 bytes.
            /// </summary>
            public string LotNo
            {
                get { return GenericNativeDefine.GetString(this.lotNo); }
                set { this.lotNo = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// The expiry date travels as plain text, and this setter accepts any string.
            /// </summary>
            public string ExpDate
            {
                get { return GenericNativeDefine.GetString(this.expDate); }
                set { this.expDate = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Written with an explicit 128 to match the field's larger buffer.
            /// </summary>
            public string Opearator
            {
                get { return GenericNativeDefine.GetString(this.opearator); }
                set { this.opearator = GenericNativeDefine.GetBytes(value, 128); }
            }

            /// <summary>
            /// Written with an explicit 128, matching sampleId's SizeConst.
            /// </summary>
            public string SampleId
            {
                get { return GenericNativeDefine.GetString(this.sampleId); }
                set { this.sampleId = GenericNativeDefine.GetBytes(value, 128); }
            }

            /// <summary>
            /// Set with CRP_FLAG_COUNT for the 32-byte transNo field.
            /// </summary>
            public string TransNo
            {
                get { return GenericNativeDefine.GetString(this.transNo); }
                set { this.transNo = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Set with CRP_FLAG_COUNT for the 32-byte am field.
            /// </summary>
            public string Am
            {
                get { return GenericNativeDefine.GetString(this.am); }
                set { this.am = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// A plain pass-through. Empty assigns SAMPLEMODE_INVALID through this setter.
            /// </summary>
            public SampleMode Sm
            {
                get { return this.sm; }
                set { this.sm = value; }
            }
        }
    }
}
