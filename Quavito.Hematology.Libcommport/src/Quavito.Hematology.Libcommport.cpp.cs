/*
 * Declares the fixed-layout records that carry quality-control file templates, start-counting
 * notifications, worklist queries and patient data to and from unmanaged memory. Each record keeps
 * its data in mostly private fields, and their sequential order, MarshalAs sizes and 4-byte enum
 * encoding fix the byte layout. Public properties convert text to and from fixed-length byte
 * arrays through GetString and GetBytes. Each setter passes the same length constant as its
 * field's SizeConst. Every record has a static Empty that builds a populated instance, because
 * default(T) leaves every byte array null and every enum at zero. The two worklist query records
 * share one layout and differ only in the command code their Empty writes.
 */
using System;
using System.Runtime.InteropServices;
using Quavito.Hematology.Utility;
namespace Quavito.Hematology.Libcommport
{
    /// <summary>
    /// 用于定义生化协议中专属于数据交换的常量/结构体/枚举
    /// </summary>
    public partial class DataTransNativeMethods : CommportGenericNativeDefine
    {
        #region 后台使用的特殊结构体

        #region 质控品信息文件
        /// <summary>
        /// 限值范围结构体
        /// </summary>
        public partial struct LjQcParamLimit
        {
            /// <summary>
            /// 空实体对象
            /// </summary>
            public static LjQcParamLimit Empty
            {
                // Each read of LjQcParamLimit.Empty builds a new struct value, so a caller that
                // edits the returned limits changes only its own copy and never a shared default.
                get
                {
                    // Each limit named in this initializer starts as QcParamLimit.Empty. A limit
                    // member left out of the list would keep its default(QcParamLimit) value
                    // instead, so any limit added to the struct needs a matching line here to
                    // start out empty like the rest.
                    return new LjQcParamLimit()
                    {
                        wbc = QcParamLimit.Empty,
                        rbc = QcParamLimit.Empty,
                        hgb = QcParamLimit.Empty,
                        hct = QcParamLimit.Empty,
                        mcv = QcParamLimit.Empty,
                        mch = QcParamLimit.Empty,
                        mchc = QcParamLimit.Empty,
                        plt = QcParamLimit.Empty,
                        neucount = QcParamLimit.Empty,
                        lymcount = QcParamLimit.Empty,
                        moncount = QcParamLimit.Empty,
                        eoscount = QcParamLimit.Empty,
                        bascount = QcParamLimit.Empty,
                        neuper = QcParamLimit.Empty,
                        lymper = QcParamLimit.Empty,
                        monper = QcParamLimit.Empty,
                        eosper = QcParamLimit.Empty,
                        basper = QcParamLimit.Empty,
                        rdwcv = QcParamLimit.Empty,
                        rdwsd = QcParamLimit.Empty,
                        mpv = QcParamLimit.Empty,
                        pdw = QcParamLimit.Empty,
                        pct = QcParamLimit.Empty,
                        plcc = QcParamLimit.Empty,
                        plcr = QcParamLimit.Empty,
                        retcount = QcParamLimit.Empty,
                        retper = QcParamLimit.Empty,
                        irf = QcParamLimit.Empty,
                        lfr = QcParamLimit.Empty,
                        mfr = QcParamLimit.Empty,
                        hfr = QcParamLimit.Empty,
                        nrbccount = QcParamLimit.Empty,
                        nrbcper = QcParamLimit.Empty,
                        imgcount = QcParamLimit.Empty,
                        imgper = QcParamLimit.Empty,
                        hfccount = QcParamLimit.Empty,
                        hfcper = QcParamLimit.Empty,
                        rbco = QcParamLimit.Empty,
                        plto = QcParamLimit.Empty,
                        plti = QcParamLimit.Empty,
                        wbcr = QcParamLimit.Empty,
                        wbcd = QcParamLimit.Empty,
                        wbcb = QcParamLimit.Empty,
                        wbcn = QcParamLimit.Empty,
                        inrcount = QcParamLimit.Empty,
                        inrper = QcParamLimit.Empty,
                        pdwsd = QcParamLimit.Empty,
                        ipf = QcParamLimit.Empty,
                        rhe = QcParamLimit.Empty,
                        micro = QcParamLimit.Empty,
                        microper = QcParamLimit.Empty,
                        macro = QcParamLimit.Empty,
                        macroper = QcParamLimit.Empty,
                        mrv = QcParamLimit.Empty,
                        crp = QcParamLimit.Empty,
                        wbcbf = QcParamLimit.Empty,
                        rbcbf = QcParamLimit.Empty,
                        mn = QcParamLimit.Empty,
                        pmn = QcParamLimit.Empty,
                        mnper = QcParamLimit.Empty,
                        pmnper = QcParamLimit.Empty,
                        tncbf = QcParamLimit.Empty,
                        eosbf = QcParamLimit.Empty,
                        eosbfper = QcParamLimit.Empty,
                        hfbf = QcParamLimit.Empty,
                        hfbfper = QcParamLimit.Empty,
                        rbcbfr = QcParamLimit.Empty,
                        neucountbf = QcParamLimit.Empty,
                        neuperbf = QcParamLimit.Empty,
                    };
                }
            }
        }

        /// <summary>
        /// LJ质控文件模板
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CmdSetQcLjSingleFile
        {
            /// <summary>
            /// Because the record is Sequential, this field comes first and the order of the fields
            /// below is their byte order. serialno reserves StringBytesLength64 bytes while the
            /// other text fields reserve StringBytesLength32, and the SerialNo setter passes the 64
            /// constant to match. Reordering, inserting or resizing any field shifts every later
            /// offset that the unmanaged side reads.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StringBytesLength64)]
            private byte[] serialno;
            /// <summary>
            /// 批号
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StringBytesLength32)]
            private byte[] lotNo;
            /// <summary>
            /// 有效期
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StringBytesLength32)]
            private byte[] expDate;
            /// <summary>
            /// 操作员信息
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StringBytesLength32)]
            private byte[] opearator;
            /// <summary>
            /// 样品编号
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StringBytesLength32)]
            private byte[] sampleId;
            /// <summary>
            /// 传输单号
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StringBytesLength32)]
            private byte[] transNo;
            /// <summary>
            /// 样本模式
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private SampleMode sm;
            /// <summary>
            /// 血样模式
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private BloodMode bm;
            /// <summary>
            /// 抗凝剂
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StringBytesLength32, ArraySubType = UnmanagedType.I1)]
            private byte[] am;
            /// <summary>
            /// 文件数
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int total;
            /// <summary>
            /// 当前位置
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int currentNo;
            /// <summary>
            /// 是否已使用
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private CommonValue useable;
            /// <summary>
            /// 通道类型
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private ChannelType channelType;
            /// <summary>
            /// 文件编号
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int fileNo;
            /// <summary>
            /// 质控水平
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private QcLevel level;
            /// <summary>
            /// 质控品类型
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private QcSubjectType subType;
            /// <summary>
            /// 质控限值
            /// </summary>
            private LjQcParamLimit paras;
            /// <summary>
            /// CRP通道
            /// </summary>
            public QcParamLimit crpChannel1Limit;
            /// <summary>
            /// Channels 2 to 4 follow channel 1 as public QcParamLimit fields with no accessor and
            /// no MarshalAs, so the four are laid out inline, back to back, between paras and
            /// ivdQCChannelType. Empty assigns them by field name.
            /// </summary>
            public QcParamLimit crpChannel2Limit;
            public QcParamLimit crpChannel3Limit;
            public QcParamLimit crpChannel4Limit;
            /// <summary>
            /// ivdQCChannelType is marshalled as a 4-byte integer like the other enums and sits
            /// after the four CRP limits and before the three reserve blocks.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private IVDQcChannelType ivdQCChannelType;
            /// <summary>
            /// 预留区
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StringBytesLength32)]
            private byte[] reserve1;
            /// <summary>
            /// 预留区
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StringBytesLength32)]
            private byte[] reserve2;
            /// <summary>
            /// 预留区
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StringBytesLength32)]
            private byte[] reserve3;


            /// <summary>
            /// 空实体对象
            /// </summary>
            public static CmdSetQcLjSingleFile Empty
            {
                // Each read returns a new record filled through the public setters, so every text
                // field goes through the same GetBytes call and length constant its setter uses.
                get
                {
                    // The starting values are chosen, not zeros. Sm and Bm start at their INVALID
                    // members, Level at QCLEVEL_MIDDLE, SubType at QCSUBJECTTYPE_QUAVITO_6D, Total
                    // at 372, and CurrentNo and FileNo at 0. Useable = false stores
                    // COMMONVALUE_NO.
                    return new CmdSetQcLjSingleFile()
                    {
                        SerialNo = String.Empty,
                        LotNo = String.Empty,
                        ExpDate = String.Empty,
                        Opearator = String.Empty,
                        SampleId = String.Empty,
                        TransNo = String.Empty,
                        Sm = SampleMode.SAMPLEMODE_INVALID,
                        Bm = BloodMode.BLOODMODE_INVALID,
                        Am = String.Empty,
                        Total = 372,
                        CurrentNo = 0,
                        Useable = false,
                        ChannelType = ChannelType.DEFAULT,
                        FileNo = 0,
                        Level = QcLevel.QCLEVEL_MIDDLE,
                        SubType = QcSubjectType.QCSUBJECTTYPE_QUAVITO_6D,
                        LjQcParamLimit = LjQcParamLimit.Empty,
                        crpChannel1Limit = QcParamLimit.Empty,
                        crpChannel2Limit = QcParamLimit.Empty,
                        crpChannel3Limit = QcParamLimit.Empty,
                        crpChannel4Limit = QcParamLimit.Empty,
                        IVDQcChannelType = IVDQcChannelType.ChannelType_None,
                        Reserve1 = String.Empty,
                        Reserve2 = String.Empty,
                        Reserve3 = String.Empty
                    };
                }
            } // prop

            #region 属性

            #region 解析属性
            /// <summary>
            /// 仪器序列号
            /// </summary>
            public string SerialNo
            {
                // Text properties hold no string of their own. Every get decodes the stored bytes
                // again with GetString, and every set replaces the array with the GetBytes result
                // for the constant passed, here StringBytesLength64 to match the SizeConst on
                // serialno.
                get { return GetString(serialno); }
                set { serialno = GetBytes(value, StringBytesLength64); }
            }

            /// <summary>
            /// 批号
            /// </summary>
            public string LotNo
            {
                // The 32-byte text fields that follow use the same get and set pattern with
                // StringBytesLength32. If a field's SizeConst changes, the constant in its setter
                // has to change with it.
                get { return GetString(lotNo); }
                set { lotNo = GetBytes(value, StringBytesLength32); }
            }

            /// <summary>
            /// 有效期
            /// </summary>
            public string ExpDate
            {
                get { return GetString(expDate); }
                set { expDate = GetBytes(value, StringBytesLength32); }
            }

            /// <summary>
            /// 操作员信息
            /// </summary>
            public string Opearator
            {
                // The property keeps the opearator spelling of its field. Only field order and
                // size reach the unmanaged layout, so the spelling of either name has no effect on
                // marshalling.
                get { return GetString(opearator); }
                set { opearator = GetBytes(value, StringBytesLength32); }
            }

            /// <summary>
            /// 样品编号
            /// </summary>
            public string SampleId
            {
                get { return GetString(sampleId); }
                set { sampleId = GetBytes(value, StringBytesLength32); }
            }

            /// <summary>
            /// 传输单号
            /// </summary>
            public string TransNo
            {
                get { return GetString(transNo); }
                set { transNo = GetBytes(value, StringBytesLength32); }
            }

            /// <summary>
            /// 样本模式
            /// </summary>
            public SampleMode Sm
            {
                // Sm and Bm store the enum value unchanged. With MarshalAs I4 each travels as a
                // 4-byte integer, so any integer written from the unmanaged side comes back as
                // that enum even when it matches no named member.
                get { return sm; }
                set { sm = value; }
            }

            /// <summary>
            /// 血样模式
            /// </summary>
            public BloodMode Bm
            {
                get { return bm; }
                set { bm = value; }
            }

            /// <summary>
            /// 抗凝剂
            /// </summary>
            public string Am
            {
                // Am is text rather than an enum, though it sits between enum fields. Its array
                // also carries ArraySubType I1, which marks each element as a one-byte integer,
                // and it uses the 32-byte constant.
                get { return GetString(am); }
                set { am = GetBytes(value, StringBytesLength32); }
            }

            /// <summary>
            /// 文件数
            /// </summary>
            public int Total
            {
                // Total and CurrentNo are plain 4-byte integers with no range check. Nothing in
                // this struct relates CurrentNo to Total, and Empty sets them to 372 and 0.
                get { return total; }
                set { total = value; }
            }

            /// <summary>
            /// 当前位置
            /// </summary>
            public int CurrentNo
            {
                get { return currentNo; }
                set { currentNo = value; }
            }

            /// <summary>
            /// 是否已使用
            /// </summary>
            public bool Useable
            {
                // Useable maps CommonValue, which has at least YES, NO and FAIL, onto a bool. Only
                // COMMONVALUE_YES reads as true. The setter writes only YES or NO, so a value read
                // and then set back can change: a stored FAIL reads as false and is written back
                // as NO.
                get { return useable == CommonValue.COMMONVALUE_YES; }
                set { useable = value ? CommonValue.COMMONVALUE_YES : CommonValue.COMMONVALUE_NO; }
            }

            /// <summary>
            /// 通道类型
            /// </summary>
            public ChannelType ChannelType
            {
                // ChannelType names both the property and its enum type. C# resolves the bare name
                // by context, which is why Empty can write ChannelType = ChannelType.DEFAULT.
                get { return channelType; }
                set { channelType = value; }
            }

            /// <summary>
            /// 文件编号
            /// </summary>
            public int FileNo
            {
                get { return fileNo; }
                set { fileNo = value; }
            }

            /// <summary>
            /// 质控水平
            /// </summary>
            public QcLevel Level
            {
                get { return level; }
                set { level = value; }
            }

            /// <summary>
            /// 质控品类型
            /// </summary>
            public QcSubjectType SubType
            {
                get { return subType; }
                set { subType = value; }
            }

            /// <summary>
            /// 质控限值
            /// </summary>
            public LjQcParamLimit LjQcParamLimit
            {
                // The limits struct is returned by value. Changing one limit on the returned copy
                // does nothing to this record until the modified struct is assigned back, as in:
                // var p = file.LjQcParamLimit; p.wbc = x; file.LjQcParamLimit = p.
                get { return paras; }
                set { paras = value; }
            }

            /// <summary>
            /// The IVD channel type is passed through unchanged like the other enum properties, and
            /// Empty starts it at ChannelType_None.
            /// </summary>
            public IVDQcChannelType IVDQcChannelType
            {
                get { return ivdQCChannelType; }
                set { ivdQCChannelType = value; }
            }

            /// <summary>
            /// 预留区
            /// </summary>
            public string Reserve1
            {
                // The three reserve properties encode text into 32-byte blocks like the other
                // string fields. Their bytes count toward the record's size and offsets even
                // though nothing here reads them, and Empty fills them with empty strings.
                get { return GetString(reserve1); }
                set { reserve1 = GetBytes(value, StringBytesLength32); }
            }

            /// <summary>
            /// 预留区
            /// </summary>
            public string Reserve2
            {
                get { return GetString(reserve2); }
                set { reserve2 = GetBytes(value, StringBytesLength32); }
            }

            /// <summary>
            /// 预留区
            /// </summary>
            public string Reserve3
            {
                get { return GetString(reserve3); }
                set { reserve3 = GetBytes(value, StringBytesLength32); }
            }
            #endregion

            #endregion
        }

        #endregion

        #region 通知开始计数
        /// <summary>
        /// 用于通知仪器开始计数结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct EvtNotifyStartcounting
        {
            /// <summary>
            /// The notification record starts with its status, marshalled as a 4-byte CommonValue.
            /// sampleId, serialno and analyzeMode carry ArraySubType I1 and use the 32, 64 and 32
            /// byte constants that their setters also pass.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private CommonValue st;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StringBytesLength32, ArraySubType = UnmanagedType.I1)]
            private byte[] sampleId;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StringBytesLength64, ArraySubType = UnmanagedType.I1)]
            private byte[] serialno;
            /// <summary>
            /// position has no MarshalAs, so the TubePosition struct is laid out inline between
            /// serialno and analyzeMode.
            /// </summary>
            private TubePosition position;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StringBytesLength32, ArraySubType = UnmanagedType.I1)]
            private byte[] analyzeMode;

            /// <summary>
            /// Empty starts St at COMMONVALUE_FAIL rather than a yes value, so a notification whose
            /// status is never set reads as failed. The text fields start empty and Position starts
            /// at TubePosition.Empty.
            /// </summary>
            public static EvtNotifyStartcounting Empty
            {
                get
                {
                    return new EvtNotifyStartcounting()
                    {
                        St = CommonValue.COMMONVALUE_FAIL,
                        SampleId = String.Empty,
                        Serialno = String.Empty,
                        Position = TubePosition.Empty,
                        AnalyzeMode = String.Empty,
                    };
                }
            }

            /// <summary>
            /// St exposes the raw CommonValue instead of a bool as Useable does, so callers can
            /// tell FAIL apart from NO and from any other stored value.
            /// </summary>
            public CommonValue St
            {
                get { return st; }
                set { st = value; }
            }

            public string SampleId
            {
                get { return GetString(sampleId); }
                set { sampleId = GetBytes(value, StringBytesLength32); }
            }

            public string Serialno
            {
                get { return GetString(serialno); }
                set { serialno = GetBytes(value, StringBytesLength64); }
            }

            public TubePosition Position
            {
                get { return position; }
                set { position = value; }
            }

            public string AnalyzeMode
            {
                get { return GetString(analyzeMode); }
                set { analyzeMode = GetBytes(value, StringBytesLength32); }
            }

            /// <summary>
            /// Formats the five properties with the current culture. The three text fields show as
            /// freshly decoded strings, while St and Position appear as their own ToString output.
            /// </summary>
            public override String ToString() { return String.Format(System.Globalization.CultureInfo.CurrentCulture, "EvtNotifyStartcounting(St={0}, SampleId={1}, Serialno={2}, Position={3}, AnalyzeMode={4})", this.St, this.SampleId, this.Serialno, this.Position, this.AnalyzeMode); }
        }
        #endregion


        #region 查询命令
        /// <summary>
        /// CtrlName is the first field of the query record, so the command code fills its first 4
        /// bytes. Empty sets it to CTRLNAME_QUERYWORKLIST; a record started from
        /// default(CmdQueryworksheet) carries the enum's zero value instead.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CmdQueryworksheet
        {
            [MarshalAs(UnmanagedType.I4)]
            private CtrlName ctrlName;      //命令
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StringBytesLength32)]
            private byte[] sampleId;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StringBytesLength64)]
            private byte[] serialno;
            /// <summary>
            /// Position is an inline TubePosition between the 64-byte serial number and the 4-byte
            /// SampleItemType, the same order as in CmdAsyncQueryworksheet.
            /// </summary>
            private TubePosition position;
            [MarshalAs(UnmanagedType.I4)]
            private SampleItemType sampleItemType;

            /// <summary>
            /// Each read returns a new query with the QUERYWORKLIST command, empty text,
            /// TubePosition.Empty and SAMPLE_ITEM_TYPE_NONE.
            /// </summary>
            public static CmdQueryworksheet Empty
            {
                get
                {
                    return new CmdQueryworksheet()
                    {
                        CtrlName = CtrlName.CTRLNAME_QUERYWORKLIST,
                        SampleId = String.Empty,
                        Serialno = String.Empty,
                        Position = TubePosition.Empty,
                        SampleItemType = SampleItemType.SAMPLE_ITEM_TYPE_NONE
                    };
                }
            }

            /// <summary>
            /// The setter accepts any CtrlName, so the struct does not fix the command code. Empty
            /// only chooses its starting value.
            /// </summary>
            public CtrlName CtrlName
            {
                get { return ctrlName; }
                set { ctrlName = value; }
            }

            public string SampleId
            {
                get { return GetString(sampleId); }
                set { sampleId = GetBytes(value, StringBytesLength32); }
            }

            public string Serialno
            {
                get { return GetString(serialno); }
                set { serialno = GetBytes(value, StringBytesLength64); }
            }

            public TubePosition Position
            {
                get { return position; }
                set { position = value; }
            }

            public SampleItemType SampleItemType
            {
                get { return sampleItemType; }
                set { sampleItemType = value; }
            }
        }
        #endregion


        #region 异步查询命令
        /// <summary>
        /// This record has the same field order, sizes and MarshalAs settings as CmdQueryworksheet,
        /// so the two have identical byte layouts. A change to one layout needs the same change
        /// here to keep them alike.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CmdAsyncQueryworksheet
        {
            [MarshalAs(UnmanagedType.I4)]
            private CtrlName ctrlName;      //命令
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StringBytesLength32)]
            private byte[] sampleId;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = StringBytesLength64)]
            private byte[] serialno;
            private TubePosition position;
            [MarshalAs(UnmanagedType.I4)]
            private SampleItemType sampleItemType;

            /// <summary>
            /// Each read returns a new record whose CtrlName is CTRLNAME_ASYNCQUERYWORKLIST. If
            /// that code is overwritten through the setter, the record cannot be told apart from a
            /// CmdQueryworksheet at the byte level.
            /// </summary>
            public static CmdAsyncQueryworksheet Empty
            {
                get
                {
                    return new CmdAsyncQueryworksheet()
                    {
                        CtrlName = CtrlName.CTRLNAME_ASYNCQUERYWORKLIST,
                        SampleId = String.Empty,
                        Serialno = String.Empty,
                        Position = TubePosition.Empty,
                        SampleItemType = SampleItemType.SAMPLE_ITEM_TYPE_NONE
                    };
                }
            }

            public CtrlName CtrlName
            {
                get { return ctrlName; }
                set { ctrlName = value; }
            }

            public string SampleId
            {
                get { return GetString(sampleId); }
                set { sampleId = GetBytes(value, StringBytesLength32); }
            }

            public string Serialno
            {
                get { return GetString(serialno); }
                set { serialno = GetBytes(value, StringBytesLength64); }
            }

            public TubePosition Position
            {
                get { return position; }
                set { position = value; }
            }

            public SampleItemType SampleItemType
            {
                get { return sampleItemType; }
                set { sampleItemType = value; }
            }
        }

        public partial struct PatientInfo : IEquatable<PatientInfo>
        {
            /// <summary>
            /// These fields use GenericNativeDefine.StringBytesLength128 by full name, not the 32 and
            /// 64 byte constants the other records use. Each setter below must pass the same
            /// constant.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = GenericNativeDefine.StringBytesLength128)]
            private byte[] patientType;             /* 患者类型,是成人、新生儿 */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = GenericNativeDefine.StringBytesLength128)]
            private byte[] patientSeriousNo;        /* 患者ID */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = GenericNativeDefine.StringBytesLength128)]
            private byte[] patinetName;             /* 患者姓 */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = GenericNativeDefine.StringBytesLength128)]
            private byte[] patientLastName;         /* 患者名 */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = GenericNativeDefine.StringBytesLength128)]
            private byte[] sexType;                    /* 性别类型,有男女未知性 */
            /// <summary>
            /// birthday, drawTime, sendTime and createTime are NativeDateTime structs with no
            /// MarshalAs, so each is laid out inline at its place in the sequence.
            /// </summary>
            private NativeDateTime birthday;
            [MarshalAs(UnmanagedType.R4)]
            private float age;                          /* 年龄 */
            [MarshalAs(UnmanagedType.I4)]
            private AgeUnit ageType;                /* 年龄单位,小时，天，月，年 */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = GenericNativeDefine.StringBytesLength128)]
            private byte[] referenceGropup;         /* 所属参考组,成人的，金黄色葡萄球菌 */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = GenericNativeDefine.StringBytesLength128)]
            private byte[] chargeType;              /* 费用类型,如医保 */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = GenericNativeDefine.StringBytesLength128)]
            private byte[] department;                  /* 科室 */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = GenericNativeDefine.StringBytesLength128)]
            private byte[] bedNo;                       /* 床位号,相当于标签上的第二个字段信息 */
            /// <summary>
            /// sampleType reuses the SampleItemType enum from the worklist queries and is
            /// marshalled as a 4-byte integer.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private SampleItemType sampleType;         /* 样本类型,全血还是预稀释 */
            private NativeDateTime drawTime;        /* 取样时间 */
            private NativeDateTime sendTime;        /* 送检时间 */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = GenericNativeDefine.StringBytesLength128)]
            private byte[] sender;                      /* 送检人 */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = GenericNativeDefine.StringBytesLength128)]
            private byte[] ownerName;               /* 主人 */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = GenericNativeDefine.StringBytesLength128)]
            private byte[] animalType;              /* 动物类型 */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = GenericNativeDefine.StringBytesLength128)]
            private byte[] animalSpecies;           /* 动物种属 */
            [MarshalAs(UnmanagedType.I4)]
            private int animalSpeciesIndex;		    /* 动物种属索引 */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = GenericNativeDefine.StringBytesLength128)]
            private byte[] genderIDSName;           /* 动物性别 */
            private NativeDateTime createTime;      /*样本创建时间*/

            public static PatientInfo Empty
            {
                get
                {
                    // Empty assigns animalSpeciesIndex and createTime by field name and everything
                    // else through properties. Those two properties only pass values through, so
                    // the result is the same either way.
                    return new PatientInfo()
                    {
                        PatientType = String.Empty,
                        PatientSeriousNo = String.Empty,
                        PatientName = String.Empty,
                        PatientLastName = String.Empty,
                        SexType = String.Empty,
                        Birthday = NativeDateTime.Empty,
                        Age = 0.0f,
                        AgeType = AgeUnit.AGEUNIT_NONE,
                        ReferenceGropup = String.Empty,
                        ChargeType = String.Empty,
                        Department = String.Empty,
                        BedNo = String.Empty,
                        SampleType = SampleItemType.SAMPLE_ITEM_TYPE_NONE,
                        DrawTime = NativeDateTime.Empty,
                        SendTime = NativeDateTime.Empty,
                        Sender = String.Empty,
                        OwnerName = String.Empty,
                        AnimalType = String.Empty,
                        AnimalSpecies = String.Empty,
                        animalSpeciesIndex = 0,
                        GenderIDSName = String.Empty,
                        createTime = NativeDateTime.Empty
                    };
                }
            }

            /// <summary>
            /// Each text property decodes or re-encodes on every access with the 128-byte constant.
            /// A loop that reads the same property repeatedly decodes the same bytes each time, so
            /// reading it once into a local avoids the repeated work.
            /// </summary>
            public string PatientType { get { return GetString(patientType); } set { patientType = GetBytes(value, GenericNativeDefine.StringBytesLength128); } }
            public string PatientSeriousNo { get { return GetString(patientSeriousNo); } set { patientSeriousNo = GetBytes(value, GenericNativeDefine.StringBytesLength128); } }
            /// <summary>
            /// PatientName reads and writes the field spelled patinetName, and PatientLastName
            /// reads and writes patientLastName.
            /// </summary>
            public string PatientName { get { return GetString(patinetName); } set { patinetName = GetBytes(value, GenericNativeDefine.StringBytesLength128); } }
            public string PatientLastName { get { return GetString(patientLastName); } set { patientLastName = GetBytes(value, GenericNativeDefine.StringBytesLength128); } }
            public string SexType { get { return GetString(sexType); } set { sexType = GetBytes(value, GenericNativeDefine.StringBytesLength128); } }
            /// <summary>
            /// Date and numeric properties pass values straight through with no validation, so a
            /// NativeDateTime.Empty or a negative age is stored exactly as given.
            /// </summary>
            public NativeDateTime Birthday { get { return birthday; } set { birthday = value; } }
            public float Age { get { return age; } set { age = value; } }
            public AgeUnit AgeType { get { return ageType; } set { ageType = value; } }
            public string ReferenceGropup { get { return GetString(referenceGropup); } set { referenceGropup = GetBytes(value, GenericNativeDefine.StringBytesLength128); } }
            public string ChargeType { get { return GetString(chargeType); } set { chargeType = GetBytes(value, GenericNativeDefine.StringBytesLength128); } }
            public string Department { get { return GetString(department); } set { department = GetBytes(value, GenericNativeDefine.StringBytesLength128); } }
            public string BedNo { get { return GetString(bedNo); } set { bedNo = GetBytes(value, GenericNativeDefine.StringBytesLength128); } }
            public SampleItemType SampleType { get { return sampleType; } set { sampleType = value; } }
            public NativeDateTime DrawTime { get { return drawTime; } set { drawTime = value; } }
            public NativeDateTime SendTime { get { return sendTime; } set { sendTime = value; } }
            public string Sender { get { return GetString(sender); } set { sender = GetBytes(value, GenericNativeDefine.StringBytesLength128); } }
            public string OwnerName { get { return GetString(ownerName); } set { ownerName = GetBytes(value, GenericNativeDefine.StringBytesLength128); } }
            public string AnimalType { get { return GetString(animalType); } set { animalType = GetBytes(value, GenericNativeDefine.StringBytesLength128); } }
            public string AnimalSpecies { get { return GetString(animalSpecies); } set { animalSpecies = GetBytes(value, GenericNativeDefine.StringBytesLength128); } }
            /// <summary>
            /// AnimalSpeciesIndex is the only int property in the record and accepts any value,
            /// including negatives.
            /// </summary>
            public int AnimalSpeciesIndex { get { return animalSpeciesIndex; } set { animalSpeciesIndex = value; } }
            public string GenderIDSName { get { return GetString(genderIDSName); } set { genderIDSName = GetBytes(value, GenericNativeDefine.StringBytesLength128); } }
            public NativeDateTime CreateTime { get { return createTime; } set { createTime = value; } }

            /// <summary>
            /// 重载相等判断运算符
            /// </summary>
            static public bool operator ==(PatientInfo obj1, PatientInfo obj2)
            {
                // Both operators go through the same ObjectHelper.Equals call, and != negates it,
                // so == and != always give opposite answers for the same pair.
                return ObjectHelper.Equals(obj1, obj2);
            }

            /// <summary>
            /// 重载不等判断运算符
            /// </summary>
            static public bool operator !=(PatientInfo obj1, PatientInfo obj2)
            {
                return !ObjectHelper.Equals(obj1, obj2);
            }

        }
        #endregion

        #endregion
    }

}
