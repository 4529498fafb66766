/*
 * Declares managed mirrors of native blood-result, scatter, reagent and quality-control records so
 * they can be passed across the interop boundary by value with sequential layout. Leaf structs
 * such as AlgoScatterElem, CtrOther, Reagentinfo, QcrInfo and QcParamLimit keep private fields in
 * native order and expose them through properties that convert strings, booleans and fixed-size
 * byte buffers. Aggregates such as EvtBloodCtr, QcrPara, EvtBloodQcr and LjQcParamLimit embed
 * those leaf structs field by field. Most structs offer a static Empty built from the Empty values
 * of their members, so a caller starts from a fully populated value rather than default. Field
 * declaration order is the binary layout, so reordering or inserting fields changes what native
 * code reads.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Quavito.Hematology.Libcommport
{
    /// <summary>
    /// 结果和定标相关数据结构与C++声明对应；这些不是公共数据结构
    /// </summary>
    public partial class DataTransNativeMethods : CommportGenericNativeDefine
    {
        /// <summary>
        /// 体液模式报告参数结构
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CtrBfreportpara
        {
            /// <summary>
            /// Seven CtrParam values placed back to back; the marshaler copies them by position, so
            /// this order must stay aligned with the native body-fluid report record.
            /// </summary>
            public CtrParam wbcbf;
            public CtrParam rbcbf;
            public CtrParam mn;  
            public CtrParam pmn; 
            public CtrParam mnper;
            public CtrParam pmnper;
            public CtrParam tncbf;

            /// <summary>
            /// Builds a new value on every read, with each parameter taken from CtrParam.Empty
            /// instead of relying on default(CtrBfreportpara).
            /// </summary>
            public static CtrBfreportpara Empty
            {
                get
                {
                    // The object initializer sets every field, so no parameter is left at its
                    // default value.
                    return new CtrBfreportpara
                        {
                            wbcbf = CtrParam.Empty,
                            rbcbf = CtrParam.Empty,
                            mn = CtrParam.Empty,
                            pmn = CtrParam.Empty,
                            mnper = CtrParam.Empty,
                            pmnper = CtrParam.Empty,
                            tncbf = CtrParam.Empty
                        };
                }
            }
        }




        /// <summary>
        /// 体液模式研究参数结构
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CtrBfresearchpara
        {
            /// <summary>
            /// Seven body-fluid research parameters, embedded by value in declaration order, which
            /// is also their native order.
            /// </summary>
            public CtrParam eosbf;
            public CtrParam eosbfper;
            public CtrParam hfbf;
            public CtrParam hfbfper;
            public CtrParam rbcbfr;
            public CtrParam neubf;
            public CtrParam neubfper;

            /// <summary>
            /// Like CtrBfreportpara.Empty, this returns a fresh value on every read, with all seven
            /// parameters taken from CtrParam.Empty.
            /// </summary>
            public static CtrBfresearchpara Empty
            {
                get
                {
                    return new CtrBfresearchpara
                        {
                            eosbf = CtrParam.Empty,
                            eosbfper = CtrParam.Empty,
                            hfbf = CtrParam.Empty,
                            hfbfper = CtrParam.Empty,
                            rbcbfr = CtrParam.Empty,
                            neubf = CtrParam.Empty,
                            neubfper = CtrParam.Empty
                        };
                }
            }
        }

        /// <summary>
        /// 散点图数据元素
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct AlgoScatterElem
        {
            /// <summary>
            ///  正向散射数据
            /// </summary>
            [MarshalAs(UnmanagedType.I1)]
            byte fsc;

            /// <summary>
            ///  侧向散射数据
            /// </summary>
            [MarshalAs(UnmanagedType.I1)]
            byte ssc;

            /// <summary>
            ///  侧向荧光
            /// </summary>
            [MarshalAs(UnmanagedType.I1)]
            byte fl;

            /// <summary>
            ///  正向散射数据的对数值
            /// </summary>
            [MarshalAs(UnmanagedType.I1)]
            byte fsclog;

            /// <summary>
            ///  散点类型
            /// </summary>
            [MarshalAs(UnmanagedType.I1)]
            byte type;

            /// <summary>
            /// All five bytes are zero, so this value is identical to default(AlgoScatterElem); it
            /// exists to match the Empty pattern of the other structs.
            /// </summary>
            public static AlgoScatterElem Empty
            {
                get
                {
                    return new AlgoScatterElem
                    {
                        Fsc = 0,
                        Ssc = 0,
                        Fl = 0,
                        Fsclog = 0, 
                        Type = 0
                    };
                }
            }

            /// <summary>
            /// The fields are private, but the marshaler copies them directly regardless of access,
            /// so these plain accessors affect only managed code and leave the five-byte native
            /// layout unchanged.
            /// </summary>
            public byte Fsc
            {
                get { return fsc; }
                set { fsc = value; }
            }

            public byte Ssc
            {
                get { return ssc; }
                set { ssc = value; }
            }

            public byte Fl
            {
                get { return fl; }
                set { fl = value; }
            }

            public byte Fsclog
            {
                get { return fsclog; }
                set { fsclog = value; }
            }

            /// <summary>
            /// Type is a raw byte; nothing here maps it to named point categories.
            /// </summary>
            public byte Type
            {
                get { return type; }
                set { type = value; }
            }
        }


        /// <summary>
        /// 散点图数据结构
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct AlgoScatterData
        {
            /// <summary>
            ///  散点数据数
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            int len;

            /// <summary>
            ///  散点数据指针
            /// </summary>
            IntPtr scatter;

            /// <summary>
            ///  fsc维度
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            int fscDimension;

            /// <summary>
            ///  ssc维度
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            int sscDimension;

            /// <summary>
            ///  fl维度
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            int flDimension;

            /// <summary>
            /// fsc对数维度
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            int fsclogDimension;

            /// <summary>
            /// Zero length and IntPtr.Zero, equal to default(AlgoScatterData); a consumer that sees
            /// Len 0 has no point data to read from Scatter.
            /// </summary>
            public static AlgoScatterData Empty
            {
                get
                {
                    return new AlgoScatterData
                        {
                            Len = 0,
                            Scatter =IntPtr.Zero,
                            FscDimension = 0,
                            SscDimension = 0,
                            FlDimension = 0,
                            FsclogDimension = 0
                        };
                }
            }


            /// <summary>
            /// Len is the point count that belongs with Scatter; the two fields must be set
            /// together.
            /// </summary>
            public Int32 Len
            {
                get { return len; }
                set { len = value; }
            }

            /// <summary>
            /// Holds only a raw native address. This struct carries it across the boundary, and
            /// nothing here reads the points behind it or allocates or frees that memory.
            /// </summary>
            public IntPtr Scatter
            {
                get { return scatter; }
                set { scatter = value; }
            }

            /// <summary>
            /// The four dimension fields are plain integers copied as-is; nothing here checks them
            /// against Len or against the byte values in the elements.
            /// </summary>
            public Int32 FscDimension
            {
                get { return fscDimension; }
                set { fscDimension = value; }
            }

            public Int32 SscDimension
            {
                get { return sscDimension; }
                set { sscDimension = value; }
            }

            public Int32 FlDimension
            {
                get { return flDimension; }
                set { flDimension = value; }
            }

            public Int32 FsclogDimension
            {
                get { return fsclogDimension; }
                set { fsclogDimension = value; }
            }
        }

        /// <summary>
        /// 检测结果其他数据结构
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CtrOther
        {
            /// <summary>
            ///  RBC直方图总粒子数
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            Int32 rbcHistoTotal;

            /// <summary>
            ///  RBC直方图左区粒子数
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            Int32 rbcHistoLeft;

            /// <summary>
            ///  RBC直方图右区粒子数
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            Int32 rbcHistoRight;
            


            /// <summary>
            ///  PLT直方图总粒子数
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            Int32 pltHistoTotal;

            /// <summary>
            ///  PLT直方图左区粒子数
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            Int32 pltHistoLeft;

            /// <summary>
            ///  PLT直方图右区粒子数
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            Int32 pltHistoRight;
            
            /// <summary>
            /// RBC直方图单位高度值
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            Int32 rbcHistoUnitaryHeight;

            /// <summary>
            /// PLT直方图单位高度值
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            Int32 pltHistoUnitaryHeight;

            /// <summary>
            /// ByValArray with SizeConst 8 makes flags an inline 8-byte block in the native struct
            /// rather than a pointer; the Flags setter keeps the managed array at that length.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            byte[] flags;

            /// <summary>
            /// Runs Flags = new byte[0] through the setter, which pads it to eight zero bytes. A
            /// default(CtrOther) would instead leave flags null.
            /// </summary>
            public static CtrOther Empty
            {
                get
                {
                    // Every counter and height starts at zero, so a histogram total of 0 here
                    // means "no data", not an empty measured histogram.
                    return new CtrOther
                        {
                            RbcHistoTotal = 0,
                            RbcHistoLeft = 0,
                            RbcHistoRight = 0,
                            PltHistoTotal = 0,
                            PltHistoLeft = 0,
                            PltHistoRight = 0,
                            RbcHistoUnitaryHeight = 0,
                            PltHistoUnitaryHeight = 0,
                            Flags = new byte[0],
                        };
                }
            }

            /// <summary>
            /// The left and right counts are separate fields from the total; nothing in this struct
            /// derives one from the others or checks that they add up.
            /// </summary>
            public Int32 RbcHistoTotal
            {
                get { return rbcHistoTotal; }
                set { rbcHistoTotal = value; }
            }

            public Int32 RbcHistoLeft
            {
                get { return rbcHistoLeft; }
                set { rbcHistoLeft = value; }
            }

            public Int32 RbcHistoRight
            {
                get { return rbcHistoRight; }
                set { rbcHistoRight = value; }
            }

            public Int32 PltHistoTotal
            {
                get { return pltHistoTotal; }
                set { pltHistoTotal = value; }
            }

            public Int32 PltHistoLeft
            {
                get { return pltHistoLeft; }
                set { pltHistoLeft = value; }
            }

            public Int32 PltHistoRight
            {
                get { return pltHistoRight; }
                set { pltHistoRight = value; }
            }

            public Int32 RbcHistoUnitaryHeight
            {
                get { return rbcHistoUnitaryHeight; }
                set { rbcHistoUnitaryHeight = value; }
            }

            public Int32 PltHistoUnitaryHeight
            {
                get { return pltHistoUnitaryHeight; }
                set { pltHistoUnitaryHeight = value; }
            }

            /// <summary>
            /// The getter returns the stored array itself, not a copy. Writing into it changes this
            /// struct's flags, and because arrays are reference types, copies of the same CtrOther
            /// share that array until Flags is assigned again.
            /// </summary>
            public byte[] Flags
            {
                get {  return flags; }
                // Always allocates a fresh 8-byte array and copies the caller's bytes to its
                // start, so the caller's array is not kept. Shorter input is zero-padded: {1,2,3}
                // becomes {1,2,3,0,0,0,0,0}. Input longer than 8 bytes makes Array.Copy throw
                // ArgumentException, and a null value throws when value.Length is read.
                set 
                {
                    flags = new byte[8];
                    Array.Copy(value, flags, value.Length);
                }
            }
        }

        /// <summary>
        /// 试剂信息数据结构
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Reagentinfo
        {
            /// <summary>
            /// 试剂类型
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            ReagentType reagenttype;

            /// <summary>
            /// 批号
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            byte[] batchno;

            /// <summary>
            /// 有效期
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            byte[] validdate;

            /// <summary>
            /// 开瓶日
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            byte[] opendate;

            /// <summary>
            /// 失效日
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            byte[] invaliddate;

            /// <summary>
            /// 操作者
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            byte[] opearator;

            /// <summary>
            /// 装量
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            Int32 volumn;

            /// <summary>
            /// 有效天数
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            Int32 validdays;

            /// <summary>
            /// Marks the record with REAGENTTYPE_INVALID and routes each empty string through its
            /// setter, so every byte buffer is allocated. A default(Reagentinfo) would leave those
            /// arrays null.
            /// </summary>
            public static Reagentinfo Empty
            {
                get
                {
                    return new Reagentinfo
                        {
                            Reagenttype = ReagentType.REAGENTTYPE_INVALID,
                            Batchno = string.Empty,
                            Validdate = string.Empty,
                            Opendate = string.Empty,
                            Invaliddate = string.Empty,
                            Operator = string.Empty,
                            Volumn = 0,
                            Validdays = 0
                        };
                }
            }

            /// <summary>
            /// The enum is marshaled as a 4-byte integer, so any value the native side writes,
            /// including one with no named member, reaches managed code unchanged.
            /// </summary>
            public ReagentType Reagenttype
            {
                get {  return reagenttype; }
                set { reagenttype = value; }
            }

            /// <summary>
            /// Reading decodes the stored buffer with GenericNativeDefine.GetString. Writing
            /// replaces the field with the array from GenericNativeDefine.GetBytes, called with the
            /// unqualified constant CRP_FLAG_COUNT as the requested length. The four string
            /// properties below follow the same pattern.
            /// </summary>
            public string Batchno
            {
                get { return GenericNativeDefine.GetString(batchno); }
                set { batchno = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            public string Validdate
            {
                get { return GenericNativeDefine.GetString(validdate); }
                set { validdate = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            public string Opendate
            {
                get { return GenericNativeDefine.GetString(opendate); }
                set { opendate = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            public string Invaliddate
            {
                get { return GenericNativeDefine.GetString(invaliddate); }
                set { invaliddate = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// The property is named Operator but reads and writes the opearator field; marshaling
            /// depends only on the field.
            /// </summary>
            public string Operator
            {
                get { return GenericNativeDefine.GetString(opearator); }
                set { opearator = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Volume and valid-day counts are plain integers; nothing here validates their range
            /// or relates them to the date strings.
            /// </summary>
            public Int32 Volumn
            {
                get {  return volumn; }
                set { volumn = value; }
            }

            public Int32 Validdays
            {
                get {  return validdays; }
                set { validdays = value; }
            }
        }

        /// <summary>
        /// 样本检测结果数据结构
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct EvtBloodCtr
        {
            /// <summary>
            /// Fields are public and embedded by value, so the whole result is one contiguous
            /// native block. The positions of the scatter records and the nine reagent records in
            /// this list define their offsets.
            /// </summary>
            public CtrInfo info;
            public CtrReportpara reportParas;
            public CtrResearchpara researchParas;
            public CtrInternalpara internalParas;
            public CtrAlert alerts;
            public CtrBfreportpara bfreportParas;
            public CtrBfresearchpara bfresearchParas;
            /// <summary>
            /// The RBC and PLT histograms share the CtrGraph type; which one is which depends only
            /// on field position.
            /// </summary>
            public CtrGraph rbcHistoData;
            public CtrGraph pltHistoData;
            /// <summary>
            /// Each of the four scatter sets carries its own length and pointer; copying this
            /// struct copies the pointers, not the points they address.
            /// </summary>
            public AlgoScatterData diffScatter;
            public AlgoScatterData basoScatter;
            public AlgoScatterData nrbcScatter;
            public AlgoScatterData retScatter;
            public CtrOther other;
            /// <summary>
            /// The nine reagent records have the same type; their role comes only from their field
            /// position, so their order must stay as the native side expects.
            /// </summary>
            public Reagentinfo drDiluent;
            public Reagentinfo dsDiluent;
            public Reagentinfo lbHemolysin;
            public Reagentinfo ldHemolysin;
            public Reagentinfo lhHemolysin;
            public Reagentinfo lnHemolysin;
            public Reagentinfo fdColoration;
            public Reagentinfo fnColoration;
            public Reagentinfo frColoration;

            /// <summary>
            /// Populates every member from its own Empty, so nested reagent buffers and
            /// CtrOther.flags are allocated before the value is marshaled or inspected.
            /// </summary>
            public static EvtBloodCtr Empty
            {
                get
                {
                    return new EvtBloodCtr
                        {
                            info = CtrInfo.Empty,
                            reportParas = CtrReportpara.Empty,
                            researchParas = CtrResearchpara.Empty,
                            internalParas = CtrInternalpara.Empty,
                            alerts = CtrAlert.Empty,
                            bfreportParas = CtrBfreportpara.Empty,
                            bfresearchParas = CtrBfresearchpara.Empty,
                            rbcHistoData = CtrGraph.Empty,
                            pltHistoData = CtrGraph.Empty,
                            diffScatter = AlgoScatterData.Empty,
                            basoScatter = AlgoScatterData.Empty,
                            nrbcScatter = AlgoScatterData.Empty,
                            retScatter = AlgoScatterData.Empty,
                            other = CtrOther.Empty,
                            drDiluent = Reagentinfo.Empty,
                            dsDiluent = Reagentinfo.Empty,
                            lbHemolysin = Reagentinfo.Empty,
                            ldHemolysin = Reagentinfo.Empty,
                            lhHemolysin = Reagentinfo.Empty,
                            lnHemolysin = Reagentinfo.Empty,
                            fdColoration = Reagentinfo.Empty,
                            fnColoration = Reagentinfo.Empty,
                            frColoration = Reagentinfo.Empty,
                        };
                }
            }
        }

        /// <summary>
        /// 质控信息数据结构
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct QcrInfo
        {
            // 序列号
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            byte[] serialno;

            // 内部编号
            [MarshalAs(UnmanagedType.I4)]
            Int32 innerId;

            /// <summary>
            /// 质控类型
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            QcType type;

            /// <summary>
            /// 质控品编号
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            Int32 fileNo;

            /// <summary>
            /// 批号
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            byte[] lotNo;

            /// <summary>
            /// 测试员
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            byte[] tester;

            /// <summary>
            /// 测试时间1
            /// </summary>
            NativeDateTime testDateTime1;

            /// <summary>
            /// 测试时间2
            /// </summary>
            NativeDateTime testDateTime2;

            /// <summary>
            /// 样本管配置类型
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            SampleConfigType sampleConfigType; 

            /// <summary>
            /// 质控通道类型
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            IVDQcChannelType ivdQCChannelType;

            /// <summary>
            /// 保留1
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            byte[] reserve1;

            /// <summary>
            /// 保留2
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            byte[] reserve2;

            /// <summary>
            /// 保留3
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            byte[] reserve3;

            /// <summary>
            /// Defaults are QCTYPE_LJ, TYPE_V1 and ChannelType_None rather than zeroed enums, and
            /// every string field goes through its setter so its buffer exists.
            /// </summary>
            public static QcrInfo Empty
            {
                get
                {
                    // Test times start from NativeDateTime.Empty; nothing here relates
                    // TestDateTime1 to TestDateTime2.
                    return new QcrInfo
                        {
                            Serialno = string.Empty,
                            InnerId = 0,
                            Type =  QcType.QCTYPE_LJ,
                            FileNo = 0,
                            LotNo = string.Empty,
                            Tester = string.Empty,
                            TestDateTime1 = NativeDateTime.Empty,
                            TestDateTime2 = NativeDateTime.Empty,  
                            SampleConfigType = SampleConfigType.TYPE_V1, 
                            IVDQcChannelType = IVDQcChannelType.ChannelType_None,
                            Reserve1 = string.Empty,
                            Reserve2 = string.Empty,
                            Reserve3 = string.Empty
                        };
                }
            }

            /// <summary>
            /// Serialno asks GetBytes for 64 bytes, the same size as its SizeConst; the other
            /// string fields here use CRP_FLAG_COUNT.
            /// </summary>
            public string Serialno
            {
                get { return GenericNativeDefine.GetString(serialno); }
                set { serialno = GenericNativeDefine.GetBytes(value, 64); }
            }

            public Int32 InnerId
            {
                get { return innerId; }
                set { innerId = value; }
            }

            /// <summary>
            /// Type and the two config enums are stored as 4-byte integers per their MarshalAs
            /// attributes.
            /// </summary>
            public QcType Type
            {
                get {  return type; }
                set {  type = value; }
            }

            public Int32 FileNo
            {
                get {  return fileNo; }
                set { fileNo = value; }
            }

            public string LotNo
            {
                get { return GenericNativeDefine.GetString(lotNo); }
                set { lotNo = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            public string Tester
            {
                get { return GenericNativeDefine.GetString(tester); }
                set { tester = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            public NativeDateTime TestDateTime1
            {
                get {  return testDateTime1; }
                set { testDateTime1 = value; }
            }

            public NativeDateTime TestDateTime2
            {
                get {  return testDateTime2; }
                set { testDateTime2 = value; }
            }

            /// <summary>
            /// The property shares its name with its enum type; inside this struct,
            /// SampleConfigType.TYPE_V1 still resolves to the enum member.
            /// </summary>
            public SampleConfigType SampleConfigType
            {
                get { return sampleConfigType; }
                set { sampleConfigType = value; }
            }

            public IVDQcChannelType IVDQcChannelType
            {
                get { return ivdQCChannelType; }
                set { ivdQCChannelType = value; }
            }

            /// <summary>
            /// The three reserve fields are exposed as strings through the same GetString/GetBytes
            /// conversion as LotNo and Tester.
            /// </summary>
            public string Reserve1
            {
                get { return GenericNativeDefine.GetString(reserve1); }
                set { reserve1 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            public string Reserve2
            {
                get { return GenericNativeDefine.GetString(reserve2); }
                set { reserve2 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            public string Reserve3
            {
                get { return GenericNativeDefine.GetString(reserve3); }
                set { reserve3 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }
        }

        /// <summary>
        /// 质控结果
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct QcrPara
        {
            /// <summary>
            /// Same sequence as EvtBloodCtr, starting from reportParas, but without the info,
            /// internalParas and alerts members, so offsets in the two structs differ.
            /// </summary>
            public CtrReportpara reportParas;
            public CtrResearchpara researchParas;
            /// <summary>
            /// The body-fluid blocks come right after the research parameters here, the same
            /// relative position they have in EvtBloodCtr.
            /// </summary>
            public CtrBfreportpara bfReportParas;
            public CtrBfresearchpara bfResearchpara;
            public CtrGraph rbcHistoData;
            public CtrGraph pltHistoData;
            public AlgoScatterData diffScatter;
            public AlgoScatterData basoScatter;
            public AlgoScatterData nrbcScatter;
            public AlgoScatterData retScatter;
            public CtrOther other;
            public Reagentinfo drDiluent;
            public Reagentinfo dsDiluent;
            public Reagentinfo lbHemolysin;
            public Reagentinfo ldHemolysin;
            public Reagentinfo lhHemolysin;
            public Reagentinfo lnHemolysin;
            public Reagentinfo fdColoration;
            public Reagentinfo fnColoration;
            public Reagentinfo frColoration;

            public static QcrPara Empty
            {
                get
                {
                    // The initializer lists fields in a different order from their declarations;
                    // that has no effect on layout, which follows declaration order alone.
                    return new QcrPara
                        {
                            reportParas = CtrReportpara.Empty,
                            researchParas = CtrResearchpara.Empty,
                            rbcHistoData = CtrGraph.Empty,
                            pltHistoData = CtrGraph.Empty,
                            diffScatter = AlgoScatterData.Empty,
                            basoScatter = AlgoScatterData.Empty,
                            nrbcScatter = AlgoScatterData.Empty,
                            retScatter = AlgoScatterData.Empty,
                            other = CtrOther.Empty,
                            drDiluent = Reagentinfo.Empty,
                            dsDiluent = Reagentinfo.Empty,
                            lbHemolysin = Reagentinfo.Empty,
                            ldHemolysin = Reagentinfo.Empty,
                            lhHemolysin = Reagentinfo.Empty,
                            lnHemolysin = Reagentinfo.Empty,
                            fdColoration = Reagentinfo.Empty,
                            fnColoration = Reagentinfo.Empty,
                            frColoration = Reagentinfo.Empty,
                            bfReportParas = CtrBfreportpara.Empty,
                            bfResearchpara = CtrBfresearchpara.Empty
                        };
                }
            }
        }

        /// <summary>
        /// 整个质控数据结构
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct EvtBloodQcr
        {
            /// <summary>
            /// Kept private and exposed through properties; the marshaler still lays out info
            /// followed by result.
            /// </summary>
            QcrInfo info;
            QcrPara result;

            /// <summary>
            /// Combines QcrInfo.Empty and QcrPara.Empty, so both halves start with allocated
            /// buffers and the defaults chosen there.
            /// </summary>
            public static EvtBloodQcr Empty
            {
                get
                {
                    return new EvtBloodQcr
                    {
                        info = QcrInfo.Empty,
                        result = QcrPara.Empty,
                    };
                }
            }


            /// <summary>
            /// Because QcrInfo is a struct, this getter returns a copy. Code like qcr.Info.InnerId
            /// = 5 does not compile; read Info into a local, change it, then assign it back.
            /// </summary>
            public QcrInfo Info
            {
                get { return info; }
                set { info = value; }
            }

            /// <summary>
            /// Same copy semantics as Info: changes to the returned QcrPara must be written back
            /// through this setter.
            /// </summary>
            public QcrPara Result
            {
                get { return result; }
                set { result = value; }
            }
        }


        /// <summary>
        /// 质控品参数界限值结构
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct QcParamLimit
        {
            /// <summary>
            /// 参数是否使能
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            CommonValue enable;

            /// <summary>
            /// 质控靶值
            /// </summary>
            [MarshalAs(UnmanagedType.R4)]
            float refValue;

            /// <summary>
            /// 靶值限值
            /// </summary>
            [MarshalAs(UnmanagedType.R4)]
            float limitValue;

            /// <summary>
            /// 限值标记
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            RefLimitFlag flag;

            /// <summary>
            /// Disabled, with zero target and zero limit, and RefLimitFlag.None; the setter stores
            /// COMMONVALUE_NO instead of relying on the enum's zero value.
            /// </summary>
            public static QcParamLimit Empty
            {
                get
                {
                    return new QcParamLimit
                        {
                            Enable = false,
                            RefValue = 0,
                            LimitValue = 0,
                            Flag = RefLimitFlag.None
                        };
                }
            }

            public bool Enable
            {
                // Only COMMONVALUE_YES reads as true. COMMONVALUE_NO and any other stored value
                // coming from native code read as false.
                get { return enable == CommonValue.COMMONVALUE_YES; }
                // Writes only COMMONVALUE_YES or COMMONVALUE_NO, so managed code cannot store any
                // other enable value.
                set { enable = (value) ? CommonValue.COMMONVALUE_YES : CommonValue.COMMONVALUE_NO; }
            }

            public float RefValue
            {
                // The target and limit are single-precision floats as marshaled (R4); nothing here
                // computes a range from them or interprets Flag.
                get { return refValue; }
                set { refValue = value; }
            }

            public float LimitValue
            {
                get { return limitValue; }
                set { limitValue = value; }
            }

            public RefLimitFlag Flag
            {
                get { return flag; }
                set { flag = value; }
            }

        }

        /// <summary>
        /// Ljqc质控品参数界限值
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public partial struct LjQcParamLimit
        {
            /// <summary>
            /// One QcParamLimit per parameter, each embedded by value in the listed order. The
            /// native side locates a parameter's limit by that position, so inserting a field
            /// shifts every limit after it.
            /// </summary>
            public QcParamLimit wbc;
            public QcParamLimit rbc;
            public QcParamLimit hgb;
            public QcParamLimit hct;
            public QcParamLimit mcv;
            public QcParamLimit mch;
            public QcParamLimit mchc;
            public QcParamLimit plt;
            public QcParamLimit neucount;
            public QcParamLimit lymcount;
            public QcParamLimit moncount;
            public QcParamLimit eoscount;
            public QcParamLimit bascount;
            public QcParamLimit neuper;
            public QcParamLimit lymper;
            public QcParamLimit monper;
            public QcParamLimit eosper;
            public QcParamLimit basper;
            public QcParamLimit rdwcv;
            public QcParamLimit rdwsd;
            public QcParamLimit mpv;
            public QcParamLimit pdw;
            public QcParamLimit pct;
            public QcParamLimit plcc;
            public QcParamLimit plcr;
            /// <summary>
            /// Reticulocyte, nucleated-RBC and other extended parameters follow the routine blood
            /// counts; their order is fixed by the native layout.
            /// </summary>
            public QcParamLimit retcount;
            public QcParamLimit retper;
            public QcParamLimit irf;
            public QcParamLimit lfr;
            public QcParamLimit mfr;
            public QcParamLimit hfr;
            public QcParamLimit nrbccount;
            public QcParamLimit nrbcper;
            public QcParamLimit imgcount;
            public QcParamLimit imgper;
            public QcParamLimit hfccount;
            public QcParamLimit hfcper;
            public QcParamLimit rbco;
            public QcParamLimit plto;
            public QcParamLimit plti;
            public QcParamLimit wbcr;
            public QcParamLimit wbcd;
            public QcParamLimit wbcb;
            public QcParamLimit wbcn;
            public QcParamLimit inrcount;
            public QcParamLimit inrper;
            public QcParamLimit pdwsd;
            public QcParamLimit ipf;
            public QcParamLimit rhe;
            public QcParamLimit micro;
            public QcParamLimit microper;
            public QcParamLimit macro;
            public QcParamLimit macroper;
            public QcParamLimit mrv;
            public QcParamLimit crp;
            /// <summary>
            /// Body-fluid limits start here, after the blood and CRP entries, and extend to the end
            /// of the struct.
            /// </summary>
            public QcParamLimit wbcbf;
            public QcParamLimit rbcbf;
            public QcParamLimit mn;
            public QcParamLimit pmn;
            public QcParamLimit mnper;
            public QcParamLimit pmnper;
            public QcParamLimit tncbf;
            public QcParamLimit eosbf;
            public QcParamLimit eosbfper;
            public QcParamLimit hfbf;
            public QcParamLimit hfbfper;
            public QcParamLimit rbcbfr;
            /// <summary>
            /// Unlike the matching fields in CtrBfresearchpara, these last two are named neucountbf
            /// and neuperbf; only their position matters to the marshaler.
            /// </summary>
            public QcParamLimit neucountbf;
            public QcParamLimit neuperbf;

        }
    }


}
