/*
 * Declares the sequential, ANSI-charset structs that carry quality-control results, smear results,
 * unit lists, commands holding an old and a new sample ID with their acknowledgements, and sample
 * result headers across the native boundary. Text is held in private byte arrays sized by
 * MarshalAs ByValArray. The public string properties convert in both directions through GetString
 * and GetBytes, passing a width meant to match each field's SizeConst. The static Empty members
 * build new values through those setters, so the buffers and fixed arrays they set are allocated
 * at their declared length, which a bare default value does not do. The fixed-count array setters
 * pad the caller's elements up to the declared count, and the field order in each struct fixes the
 * native offsets.
 */
using System;
using System.Runtime.InteropServices;
using System.Linq;

namespace Quavito.Hematology.Libcommport
{
    /// <summary>
    /// 这是一个运送数据协议库的API类
    /// </summary>
    public partial class DataTransNativeMethods : CommportGenericNativeDefine
    {
        /// <summary>
        /// 质控物基本信息
        /// </summary>
        public partial struct QcCrpInfo
        {
            /// <summary>
            /// 平台自定义唯一标示
            /// </summary>
            public String InnerID
            {
                // Reads the innerID byte buffer back as text through
                // GenericNativeDefine.GetString, so callers never handle the raw bytes.
                get
                {
                    return GenericNativeDefine.GetString(this.innerID);
                }
                set
                {
                    // Passes width 40, the same width EvtSmearResult declares for its own innerID
                    // buffer, so both structs encode the identifier into buffers of equal size.
                    this.innerID = GenericNativeDefine.GetBytes(value, 40);
                }
            }

            /// <summary>
            /// 备用数据1
            /// </summary>
            public String Reserve1
            {
                get
                {
                    // Decodes the first reserve buffer as text; the value comes from whatever
                    // bytes the native side or the setter left there.
                    return GenericNativeDefine.GetString(this.reserve1);
                }
                set
                {
                    // Passes CRP_FLAG_COUNT as the width, the same constant the other structs here
                    // pass for their reserve buffers declared with SizeConst 32.
                    this.reserve1 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT);
                }
            }

            /// <summary>
            /// 备用数据2
            /// </summary>
            public String Reserve2
            {
                get
                {
                    return GenericNativeDefine.GetString(this.reserve2);
                }
                set
                {
                    // Encodes through GetBytes with CRP_FLAG_COUNT, keeping this reserve at the
                    // same width as Reserve1.
                    this.reserve2 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT);
                }
            }

            /// <summary>
            /// 备用数据3
            /// </summary>
            public String Reserve3
            {
                get
                {
                    return GenericNativeDefine.GetString(this.reserve3);
                }
                set
                {
                    // Same width as the other two reserves, so the three buffers keep equal
                    // length.
                    this.reserve3 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT);
                }
            }
        }

        /// <summary>
        /// 质控物项目结果数据
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct QcCrpData
        {
            /// <summary>
            /// 质控物项目1结果
            /// </summary>
            public CtrParam crp1;
            /// <summary>
            /// 质控物项目2结果
            /// </summary>
            public CtrParam crp2;
            /// <summary>
            /// 质控物项目3结果
            /// </summary>
            public CtrParam crp3;
            /// <summary>
            /// 质控物项目4结果
            /// </summary>
            public CtrParam crp4;
            /// <summary>
            /// 质控时间
            /// </summary>
            public NativeDateTime testDateTime;
            /// <summary>
            /// 稀释液信息
            /// </summary>
            public Reagentinfo dsDiluent;
            /// <summary>
            /// 溶血素信息
            /// </summary>
            public Reagentinfo lcHemolysin;
            /// <summary>
            /// 乳胶信息
            /// </summary>
            public Reagentinfo latex;
            /// <summary>
            /// 清洗液信息
            /// </summary>
            public Reagentinfo cleanwater;

            /// <summary>
            /// 质控物项目结果数据空实例
            /// </summary>
            public static QcCrpData Empty
            {
                // Returns a new value on every read, so changing one copy obtained from Empty
                // never affects the next one.
                get
                {
                    // Sets each nested member to its own Empty rather than the zeroed default that
                    // a bare new QcCrpData() gives. The initializer order only affects evaluation;
                    // the field declaration order above fixes the native layout of crp1 through
                    // cleanwater.
                    return new QcCrpData()
                    {
                        crp1 = CtrParam.Empty,
                        crp2 = CtrParam.Empty,
                        crp3 = CtrParam.Empty,
                        crp4 = CtrParam.Empty,
                        testDateTime = NativeDateTime.Empty,
                        dsDiluent = Reagentinfo.Empty,
                        lcHemolysin = Reagentinfo.Empty,
                        latex = Reagentinfo.Empty,
                        cleanwater = Reagentinfo.Empty
                    };
                }
            }
        }

        /// <summary>
        /// 质控物结果事件结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct EvtQcCrpr
        {
            /// <summary>
            /// 质控物基本信息
            /// </summary>
            public QcCrpInfo info;
            /// <summary>
            /// 质控物项目结果数据
            /// </summary>
            public QcCrpData result;

            /// <summary>
            /// 质控物信息结果事件空实例
            /// </summary>
            public static EvtQcCrpr Empty
            {
                // Composes the two nested Empty values, so an empty event is an empty info block
                // followed by an empty result block in the same sequential order as the fields.
                get
                {
                    // The info and result assignments go through QcCrpInfo.Empty and
                    // QcCrpData.Empty, so any defaults changed there carry over here.
                    return new EvtQcCrpr()
                    {
                        info = QcCrpInfo.Empty,
                        result = QcCrpData.Empty
                    };
                }
            }
        }

        /// <summary>
        /// Smear result event laid out as a 4-byte status, a 64-byte and a 32-byte text buffer, a
        /// finish time, a tube position, a 40-byte inner ID and three 32-byte reserves. All fields
        /// are private and reached only through the properties below, and a default value leaves
        /// every byte array null until a setter runs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct EvtSmearResult
        {
            /// <summary>
            /// 镜检结果
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            CommonValue st;

            /// <summary>
            /// 血片编号
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray
               , SizeConst = 64
               , ArraySubType = UnmanagedType.I1)]
            byte[] serialno;

            /// <summary>
            /// 样本号
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray
               , SizeConst = 32
               , ArraySubType = UnmanagedType.I1)]
            byte[] sampleId;

            /// <summary>
            /// 镜检结束时间
            /// </summary>
            NativeDateTime smearFinishTime;
            /// <summary>
            /// 样本放置的轨道号及轨道上的位置
            /// </summary>
            TubePosition position;

            /// <summary>
            /// 平台自定义唯一标识
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray
                , SizeConst = 40
                , ArraySubType = UnmanagedType.I1)]
            byte[] innerID;

            /// <summary>
            /// 备用数据1
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray
               , SizeConst = 32
               , ArraySubType = UnmanagedType.I1)]
            byte[] reserve1;

            /// <summary>
            /// 备用数据2
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray
               , SizeConst = 32
               , ArraySubType = UnmanagedType.I1)]
            byte[] reserve2;

            /// <summary>
            /// 备用数据3
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray
               , SizeConst = 32
               , ArraySubType = UnmanagedType.I1)]
            byte[] reserve3;


            /// <summary>
            /// 空实例
            /// </summary>
            public static EvtSmearResult Empty
            {
                // Use this instead of default(EvtSmearResult) when a value must be marshaled,
                // because only the setters allocate the byte buffers.
                get
                {
                    // St starts as COMMONVALUE_FAIL, so an empty event reads as a failed result
                    // unless the status is set explicitly.
                    return new EvtSmearResult()
                    {
                        St = CommonValue.COMMONVALUE_FAIL,
                        Serialno = string.Empty,
                        SampleId = string.Empty,
                        SmearFinishTime = NativeDateTime.Empty,
                        Position = TubePosition.Empty,
                        InnerID = string.Empty,
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Reserve3 = string.Empty
                    };
                }
            }

            /// <summary>
            /// 镜检结果
            /// </summary>
            public CommonValue St
            {
                get
                {
                    // Plain field access; the status is marshaled as a 4-byte integer per the I4
                    // attribute on st.
                    return this.st;
                }

                set
                {
                    // No range check, so any CommonValue value, including ones outside the named
                    // members, is stored and sent as is.
                    this.st = value;
                }
            }

            /// <summary>
            /// 血片编号
            /// </summary>
            public string Serialno
            {
                get
                {
                    // Decodes the 64-byte serial number buffer to text.
                    return GenericNativeDefine.GetString(this.serialno);
                }

                set
                {
                    // Width 64 matches the serialno SizeConst; an empty string from Empty still
                    // yields a buffer, not null.
                    this.serialno = GenericNativeDefine.GetBytes(value, 64);
                }
            }

            /// <summary>
            /// 样本号
            /// </summary>
            public string SampleId
            {
                get
                {
                    // Decodes the sample ID buffer, declared with SizeConst 32.
                    return GenericNativeDefine.GetString(this.sampleId);
                }

                set
                {
                    // Uses CRP_FLAG_COUNT, not a literal, as the width of this 32-byte field.
                    this.sampleId = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT);
                }
            }

            /// <summary>
            /// 镜检结束时间
            /// </summary>
            public NativeDateTime SmearFinishTime
            {
                get
                {
                    // Returned by value; changing the returned NativeDateTime does not touch the
                    // stored field unless it is assigned back.
                    return this.smearFinishTime;
                }

                set
                {
                    // Stored without validation; Empty supplies NativeDateTime.Empty here.
                    this.smearFinishTime = value;
                }
            }

            /// <summary>
            /// 样本放置的轨道号
            /// </summary>
            public TubePosition Position
            {
                get
                {
                    // TubePosition is returned as a copy, so edits must be written back through
                    // the setter.
                    return this.position;
                }

                set
                {
                    // Stored as given; Empty uses TubePosition.Empty.
                    this.position = value;
                }
            }

            /// <summary>
            /// Platform inner identifier for the smear record, handled the same way as
            /// QcCrpInfo.InnerID.
            /// </summary>
            public string InnerID
            {
                get
                {
                    // Decodes the 40-byte innerID buffer.
                    return GenericNativeDefine.GetString(this.innerID);
                }
                set
                {
                    // Width 40 matches this field's SizeConst.
                    this.innerID = GenericNativeDefine.GetBytes(value, 40);
                }
            }

            /// <summary>
            /// 备用数据1
            /// </summary>
            public string Reserve1
            {
                get
                {
                    // Decodes the first 32-byte reserve buffer.
                    return GenericNativeDefine.GetString(this.reserve1);
                }

                set
                {
                    // Passes CRP_FLAG_COUNT for the 32-byte reserve, as in every reserve setter of
                    // this struct.
                    this.reserve1 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT);
                }
            }

            /// <summary>
            /// 备用数据2
            /// </summary>
            public string Reserve2
            {
                get
                {
                    return GenericNativeDefine.GetString(this.reserve2);
                }

                set
                {
                    // Same encoding width as Reserve1.
                    this.reserve2 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT);
                }
            }

            /// <summary>
            /// 备用数据3
            /// </summary>
            public string Reserve3
            {
                get
                {
                    return GenericNativeDefine.GetString(this.reserve3);
                }

                set
                {
                    // Same encoding width as the other reserves.
                    this.reserve3 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT);
                }
            }

            /// <summary>
            /// Builds a one-line dump of all nine properties. It goes through the string getters,
            /// so it reflects the decoded text rather than the raw bytes.
            /// </summary>
            public override string ToString()
            {
                // CurrentCulture affects how the embedded values are formatted. Position and
                // SmearFinishTime print through their own ToString.
                return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                     "EvtSmearResult(St={0}, Serialno={1}, SampleId={2}, SmearFinishTime={3}, Position={4}, InnerID={5}, Reserve1={6}, Reserve2={7}, Reserve3={8})",
                                     St, Serialno, SampleId, SmearFinishTime,
                                     Position, InnerID, Reserve1, Reserve2, Reserve3);
            }
        }

        /// <summary>
        /// 单位信息
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct Unitinfo
        {
            /// <summary>
            /// 参数名
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray
                , SizeConst = 32
                , ArraySubType = UnmanagedType.I1)]
            byte[] paramName;

            /// <summary>
            /// 当前的单位
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray
                , SizeConst = 32
                , ArraySubType = UnmanagedType.I1)]
            byte[] unit;

            /// <summary>
            /// 获取一个空实例
            /// </summary>
            public static Unitinfo Empty
            {
                // Gives both name buffers allocated, so the value can fill slots of the fixed unit
                // arrays.
                get
                {
                    // Both properties are set through their setters, allocating the two 32-byte
                    // buffers.
                    return new Unitinfo()
                    {
                        ParamName = string.Empty,
                        Unit = string.Empty
                    };
                }
            }

            /// <summary>
            /// 参数名
            /// </summary>
            public string ParamName
            {
                get
                {
                    // Decodes the 32-byte parameter name buffer.
                    return GenericNativeDefine.GetString(this.paramName);
                }

                set
                {
                    // CRP_FLAG_COUNT is the width for this 32-byte buffer.
                    this.paramName = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT);
                }
            }

            /// <summary>
            /// 当前的单位
            /// </summary>
            public string Unit
            {
                get
                {
                    // Decodes the 32-byte unit name buffer.
                    return GenericNativeDefine.GetString(this.unit);
                }

                set
                {
                    // Same width constant as ParamName, matching the equal SizeConst of both
                    // fields.
                    this.unit = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT);
                }
            }
        }

        /// <summary>
        /// 项目可选单位信息
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct EvtCurrentUnitinfo
        {
            /// <summary>
            /// 仪器编号
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray
                , SizeConst = 64
                , ArraySubType = UnmanagedType.I1)]
            byte[] serialno;

            /// <summary>
            /// 当前的单位类型
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            IVDType ivdType;

            /// <summary>
            /// 有效数组长度
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            int validUnitinfoCount;

            /// <summary>
            /// 项目可选单位信息
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray
                , SizeConst = 80
                , ArraySubType = UnmanagedType.I1)]
            Unitinfo[] unitInfos;

            /// <summary>
            /// 空实例
            /// </summary>
            public static EvtCurrentUnitinfo Empty
            {
                // Builds the empty unit event: a blank serial number, the IVDTYPE_68SERIOUS type,
                // a count of zero and all 80 unit slots set to Unitinfo.Empty.
                get
                {
                    // validUnitinfoCount is set on the field directly, while UnitInfos goes
                    // through its setter. Passing a zero-length array there still yields 80 padded
                    // entries.
                    return new EvtCurrentUnitinfo
                    {
                        Serialno = String.Empty,
                        IVDType = IVDType.IVDTYPE_68SERIOUS,
                        validUnitinfoCount = 0,
                        UnitInfos = new Unitinfo[0]
                    };
                }
            }

            /// <summary>
            /// 仪器编号
            /// </summary>
            public String Serialno
            {
                get
                {
                    // Decodes the 64-byte instrument serial number buffer.
                    return GenericNativeDefine.GetString(this.serialno);
                }
                set
                {
                    // Width 64 matches the serialno SizeConst.
                    this.serialno = GenericNativeDefine.GetBytes(value, 64);
                }
            }

            /// <summary>
            /// 当前的单位类型
            /// </summary>
            public IVDType IVDType
            {
                get
                {
                    // Returns the stored instrument type, marshaled as I4.
                    return this.ivdType;
                }
                set
                {
                    // Stored without checking; any IVDType value is accepted.
                    this.ivdType = value;
                }
            }

            /// <summary>
            /// 有效数组长度
            /// </summary>
            public Int32 ValidUnitinfoCount
            {
                get
                {
                    // Separate from the array length: UnitInfos always holds 80 slots after its
                    // setter, and this count is what tells how many of them carry data.
                    return validUnitinfoCount;
                }
                set
                {
                    // Not checked against the array. Setting UnitInfos does not update this count,
                    // so callers set both together.
                    validUnitinfoCount = value;
                }
            }

            /// <summary>
            /// 项目可选单位信息
            /// </summary>
            public Unitinfo[] UnitInfos
            {
                get
                {
                    // Returns the internal array itself, not a copy, so writing an element through
                    // it changes the struct's own buffer.
                    return this.unitInfos;
                }
                set
                {
                    // Allocates 80 Unitinfo.Empty entries, the SizeConst of unitInfos, so the
                    // array reaches the marshaler at its declared length whatever the caller
                    // passes.
                    this.unitInfos = Enumerable.Repeat<Unitinfo>(Unitinfo.Empty, 80).ToArray();
                    // Copies the caller's items into the front slots. With 3 items, slots 0 to 2
                    // hold them and slots 3 to 79 stay Empty. More than 80 items makes Array.Copy
                    // throw, and a null value throws when value.Length is read.
                    Array.Copy(value, unitInfos, value.Length);
                }
            }
        }

        /// <summary>
        /// 单位信息，用于通用单位上传使用
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct CommonUnitinfo
        {
            /// <summary>
            /// 参数名称
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray
                , SizeConst = 32
                , ArraySubType = UnmanagedType.I1)]
            byte[] paramName;

            /// <summary>
            /// 单位名
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray
                , SizeConst = 32
                , ArraySubType = UnmanagedType.I1)]
            byte[] unit;

            /// <summary>
            /// 小数位数
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            int decimalCount;

            /// <summary>
            /// 整数位数
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            int integerCount;

            /// <summary>
            /// 备用1
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray
                , SizeConst = 32
                , ArraySubType = UnmanagedType.I1)]
            byte[] reserve1;

            /// <summary>
            /// 备用2
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray
                , SizeConst = 32
                , ArraySubType = UnmanagedType.I1)]
            byte[] reserve2;

            /// <summary>
            /// 备用3
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray
                , SizeConst = 32
                , ArraySubType = UnmanagedType.I1)]
            byte[] reserve3;

            /// <summary>
            /// 备用4
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray
                , SizeConst = 32
                , ArraySubType = UnmanagedType.I1)]
            byte[] reserve4;

            /// <summary>
            /// 空实例
            /// </summary>
            public static CommonUnitinfo Empty
            {
                // Fills all six text buffers with empty strings and both digit counts with zero,
                // ready to pad the 120-slot arrays of EvtCommonCurrentUnitinfo.
                get
                {
                    // Going through the setters is what allocates the byte arrays; a default
                    // CommonUnitinfo leaves them null.
                    return new CommonUnitinfo()
                    {
                        ParamName = string.Empty,
                        Unit = string.Empty,
                        DecimalCount = 0,
                        IntegerCount = 0,
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Reserve3 = string.Empty,
                        Reserve4 = string.Empty
                    };
                }
            }

            /// <summary>
            /// 参数名
            /// </summary>
            public string ParamName
            {
                get
                {
                    // Decodes the 32-byte parameter name buffer.
                    return GenericNativeDefine.GetString(this.paramName);
                }

                set
                {
                    // CRP_FLAG_COUNT is used as the width of the 32-byte buffer.
                    this.paramName = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT);
                }
            }

            /// <summary>
            /// 小数位数
            /// </summary>
            public int DecimalCount
            {
                get
                {
                    // Number of decimal places, marshaled as I4 between the unit buffer and
                    // integerCount.
                    return this.decimalCount;
                }
                set
                {
                    // No range check; negative or large values pass through to the native side as
                    // is.
                    this.decimalCount = value;
                }
            }

            /// <summary>
            /// 整数位数
            /// </summary>
            public int IntegerCount
            {
                get
                {
                    // Number of integer digits, stored next to decimalCount in the layout.
                    return this.integerCount;
                }
                set
                {
                    // Stored without validation, like DecimalCount.
                    this.integerCount = value;
                }
            }

            /// <summary>
            /// 当前的单位
            /// </summary>
            public string Unit
            {
                get
                {
                    // Decodes the 32-byte unit name buffer.
                    return GenericNativeDefine.GetString(this.unit);
                }

                set
                {
                    // Same width constant as ParamName.
                    this.unit = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT);
                }
            }

            /// <summary>
            /// 备用1
            /// </summary>
            public string Reserve1
            {
                get
                {
                    // Decodes the first reserve buffer.
                    return GenericNativeDefine.GetString(this.reserve1);
                }

                set
                {
                    // Each of the four reserves is encoded with CRP_FLAG_COUNT to match its
                    // SizeConst of 32.
                    this.reserve1 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT);
                }
            }

            /// <summary>
            /// 备用2
            /// </summary>
            public string Reserve2
            {
                get
                {
                    return GenericNativeDefine.GetString(this.reserve2);
                }

                set
                {
                    // Same width as the other reserves.
                    this.reserve2 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT);
                }
            }

            /// <summary>
            /// 备用3
            /// </summary>
            public string Reserve3
            {
                get
                {
                    return GenericNativeDefine.GetString(this.reserve3);
                }

                set
                {
                    // Same width as the other reserves.
                    this.reserve3 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT);
                }
            }

            /// <summary>
            /// 备用4
            /// </summary>
            public string Reserve4
            {
                get
                {
                    return GenericNativeDefine.GetString(this.reserve4);
                }

                set
                {
                    // Same width as the other reserves.
                    this.reserve4 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT);
                }
            }
        }

        /// <summary>
        /// 查询当前单位事件结构体
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct EvtCommonCurrentUnitinfo
        {
            /// <summary>
            /// 参数名称
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray
                , SizeConst = 32
                , ArraySubType = UnmanagedType.I1)]
            byte[] unitType;

            /// <summary>
            /// 仪器类型
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            IVDType ivdType;

            /// <summary>
            /// 有效数量
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            int validCount;

            /// <summary>
            /// 仪器编号
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray
                , SizeConst = 64
                , ArraySubType = UnmanagedType.I1)]
            byte[] serialno;

            /// <summary>
            /// 其它参数
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray
                , SizeConst = 120
                , ArraySubType = UnmanagedType.I1)]
            CommonUnitinfo[] unitInfos;

            /// <summary>
            /// 空实例
            /// </summary>
            public static EvtCommonCurrentUnitinfo Empty
            {
                // Empty value whose 120 unit slots are all CommonUnitinfo.Empty and whose valid
                // count is zero.
                get
                {
                    // The initializer order does not matter for layout; field order decides it:
                    // unitType, ivdType, validCount, serialno, unitInfos.
                    return new EvtCommonCurrentUnitinfo()
                    {
                        UnitType = string.Empty,
                        IVDType = IVDType.IVDTYPE_68SERIOUS,
                        ValidCount = 0,
                        UnitInfos = new CommonUnitinfo[0],
                        Serialno = string.Empty
                    };
                }
            }

            /// <summary>
            /// 参数名称
            /// </summary>
            public string UnitType
            {
                get
                {
                    // Decodes the 32-byte unitType buffer.
                    return GenericNativeDefine.GetString(this.unitType);
                }

                set
                {
                    // Width CRP_FLAG_COUNT for the 32-byte buffer.
                    this.unitType = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT);
                }
            }

            /// <summary>
            /// 仪器编号
            /// </summary>
            public String Serialno
            {
                get
                {
                    // Decodes the 64-byte serial number.
                    return GenericNativeDefine.GetString(this.serialno);
                }
                set
                {
                    // Width 64 matches SizeConst.
                    this.serialno = GenericNativeDefine.GetBytes(value, 64);
                }
            }

            /// <summary>
            /// 仪器类型
            /// </summary>
            public IVDType IVDType
            {
                get
                {
                    // Returns the stored instrument type.
                    return this.ivdType;
                }
                set
                {
                    // Accepts any IVDType value.
                    this.ivdType = value;
                }
            }

            /// <summary>
            /// 有效数量
            /// </summary>
            public int ValidCount
            {
                get
                {
                    // Count of meaningful entries in unitInfos; the array itself is always padded
                    // to 120 by its setter.
                    return this.validCount;
                }
                set
                {
                    // Not cross-checked with UnitInfos, so it can claim more entries than were
                    // copied in.
                    this.validCount = value;
                }
            }

            /// <summary>
            /// 其它参数
            /// </summary>
            public CommonUnitinfo[] UnitInfos
            {
                get
                {
                    // Returns the live internal array, so element writes go straight into the
                    // struct.
                    return this.unitInfos;
                }
                set
                {
                    // Pre-fills 120 CommonUnitinfo.Empty entries, the SizeConst of unitInfos, so
                    // the marshaled array always has its declared length.
                    this.unitInfos = Enumerable.Repeat<CommonUnitinfo>(CommonUnitinfo.Empty, 120).ToArray();
                    // Overlays the caller's items from index 0. Five items leave slots 5 to 119
                    // empty; more than 120 makes Array.Copy throw, and null throws on
                    // value.Length.
                    Array.Copy(value, unitInfos, value.Length);
                }
            }
        }

        /// <summary>
        /// Command carrying an instrument serial, an old and a new sample ID, an analysis time and
        /// up to 10 query parameters, in that fixed order. The type is also marked Serializable.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi), Serializable]
        public struct CmdCorrectCrp
        {
            /// <summary>
            /// 仪器编号
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.I1)]
            byte[] serialno;

            /// <summary>
            /// 旧样本号
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] oldSampleId;

            /// <summary>
            /// 新样本号
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] newSampleId;

            /// <summary>
            /// 分析时间
            /// </summary>
            NativeDateTime analyzeDateTime;
            /// <summary>
            /// 质控或者校准项下的项目
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10, ArraySubType = UnmanagedType.I1)]
            QueryCtrParam[] paramArray;

            /// <summary>
            /// Empty command whose ten parameter slots are all QueryCtrParam.Empty after the
            /// ParamArray setter pads them.
            /// </summary>
            public static CmdCorrectCrp Empty
            {
                // Returns a new instance each time, so callers can modify it freely.
                get
                {
                    // Passing a zero-length array to ParamArray still produces the full ten-entry
                    // array.
                    return new CmdCorrectCrp()
                    {
                        SerialNo = string.Empty,
                        OldSampleId = string.Empty,
                        NewSampleId = string.Empty,
                        AnalyzeDateTime = NativeDateTime.Empty,
                        ParamArray = new QueryCtrParam[0]
                    };
                }
            }

            /// <summary>
            /// 仪器编号
            /// </summary>
            public string SerialNo
            {
                // Uses the unqualified GetString, unlike the structs above that call
                // GenericNativeDefine.GetString.
                get { return GetString(serialno); }
                // Width 64 matches the serialno SizeConst.
                set { serialno = GetBytes(value, 64); }
            }

            /// <summary>
            /// 旧样本号
            /// </summary>
            public string OldSampleId
            {
                get { return GetString(oldSampleId); }
                // CRP_FLAG_COUNT for the 32-byte oldSampleId buffer.
                set { oldSampleId = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 新样本号
            /// </summary>
            public string NewSampleId
            {
                get { return GetString(newSampleId); }
                // Same width as OldSampleId, so both IDs occupy equal 32-byte buffers.
                set { newSampleId = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 分析时间
            /// </summary>
            public NativeDateTime AnalyzeDateTime
            {
                get { return analyzeDateTime; }
                // Stored as given; Empty supplies NativeDateTime.Empty.
                set { analyzeDateTime = value; }
            }

            /// <summary>
            /// 质控或者校准项下的项目，可选数量为10
            /// </summary>
            public QueryCtrParam[] ParamArray
            {
                // Returns the internal array reference.
                get { return paramArray; }
                set
                {
                    // Ten is the SizeConst of paramArray, so every assigned array reaches that
                    // length whatever its input size.
                    paramArray = Enumerable.Repeat<QueryCtrParam>(QueryCtrParam.Empty, 10).ToArray();
                    // Three input items fill slots 0 to 2 and leave 3 to 9 as QueryCtrParam.Empty.
                    // Eleven or more throw, and so does null.
                    Array.Copy(value, paramArray, value.Length);
                }
            }
        }

        /// <summary>
        /// 质控测试返回的结果
        /// </summary>
        /// <remarks>向IVD系统发出下询质控界面确认信息请求的应答</remarks>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi), Serializable]
        public struct AckCorrectCrp
        {
            /// <summary>
            /// 仪器编号
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.I1)]
            byte[] serialno;

            /// <summary>
            /// 返回结果
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            CommonValue st;

            /// <summary>
            /// 质控项下的参数
            /// </summary>
            public CrpParam CrpParam;

            /// <summary>
            /// 特殊设置的低质控
            /// </summary>
            public CrpSpecialParam HsCrp;

            /// <summary>
            /// 浓缩质控
            /// </summary>
            public CrpSpecialParam ConCrp;

            /// <summary>
            /// 接口使用的自定义警报信息
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I4)]
            CommonValue[] crpAlert;

            /// <summary>
            /// Empty acknowledgement with a blank serial, a FAIL status, empty parameter blocks and
            /// an alert array of zero values.
            /// </summary>
            public static AckCorrectCrp Empty
            {
                get
                {
                    // CrpParam, HsCrp and ConCrp are public fields, so they are assigned directly,
                    // while Serialno, St and CrpAlert go through properties.
                    return new AckCorrectCrp()
                    {
                        Serialno = string.Empty,
                        St = CommonValue.COMMONVALUE_FAIL,
                        CrpParam = CrpParam.Empty,
                        HsCrp = CrpSpecialParam.Empty,
                        ConCrp = CrpSpecialParam.Empty,
                        CrpAlert = new CommonValue[0]
                    };
                }
            }

            /// <summary>
            /// 仪器编号
            /// </summary>
            public String Serialno
            {
                get { return GetString(serialno); }
                // Width 64 matches SizeConst.
                set { serialno = GetBytes(value, 64); }
            }

            /// <summary>
            /// 返回结果
            /// </summary>
            public CommonValue St
            {
                // Result status marshaled as I4; Empty starts it at COMMONVALUE_FAIL.
                get { return st; }
                // Stored as given with no check.
                set { st = value; }
            }

            /// <summary>
            /// 接口使用的自定义警报信息
            /// </summary>
            public CommonValue[] CrpAlert
            {
                // Returns the internal alert array, so element writes change this struct.
                get { return crpAlert; }
                set
                {
                    // Allocates CRP_FLAG_COUNT entries for a field declared with SizeConst 32.
                    // Unfilled slots keep the zero value of CommonValue, not COMMONVALUE_FAIL.
                    crpAlert = new CommonValue[CRP_FLAG_COUNT];
                    // Copies the caller's alerts to the front; Empty's zero-length input leaves
                    // every slot at zero. Input longer than the allocated array throws, and null
                    // throws on value.Length.
                    Array.Copy(value, crpAlert, value.Length);
                }
            }
        }

        /// <summary>
        /// 质控物和标本结果上传数据结构
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi), Serializable]
        public struct CommonCtrInfo
        {
            /// <summary>
            /// 样本号
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            byte[] sampleId;

            /// <summary>
            /// 操作员
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            byte[] tester;

            /// <summary>
            /// 仪器编号
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.I1)]
            byte[] serialno;

            /// <summary>
            /// 分析模式
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] analyzeMode;

            /// <summary>
            /// 参考组
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            byte[] referenceGropup;

            /// <summary>
            /// 样本类型（这个分析器目前没有该类型）
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            SampleItemType sampleItemType;
            /// <summary>
            /// Channel type marshaled as a 4-byte integer; its place between sampleItemType and
            /// ivdType fixes its native offset.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            ChannelType channelType;

            /// <summary>
            /// 仪器类型
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            InstrumentType ivdType;

            /// <summary>
            /// 样本模式，目前分析器使用大管模式
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            SampleMode sm;

            /// <summary>
            /// 样本放血模式
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            BloodMode bm;

            /// <summary>
            /// 样本架号，目前分析器不支持，本字段设置-1
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            int shelfno;

            /// <summary>
            /// 样本试管号，目前分析器不支持，本字段设置-1
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            int tubeno;

            /// <summary>
            /// 样本架编码，各个不同设备对应的样本架编码不一样，具体参照接口通讯协议
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] shelfCode;

            /// <summary>
            /// 样本架标识，各个不同设备对应的样本架不同，具体参照接口通讯协议
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40, ArraySubType = UnmanagedType.I1)]
            byte[] rackIdentifier;

            /// <summary>
            /// 分析时间
            /// </summary>
            NativeDateTime analyzeDateTime;

            /// <summary>
            /// 备用1
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserver1;

            /// <summary>
            /// 备用2
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserver2;

            /// <summary>
            /// 备用3
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserver3;

            /// <summary>
            /// 备用4
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserver4;

            /// <summary>
            /// Empty header with blank text fields, the NONE, DEFAULT and INVALID enum members, and
            /// -1 for the shelf and tube numbers as their field comments require.
            /// </summary>
            public static CommonCtrInfo Empty
            {
                get
                {
                    // ivdType is assigned on the field directly, which has the same effect as
                    // going through the IvdType property.
                    return new CommonCtrInfo()
                    {
                        SampleId = string.Empty,
                        Tester = string.Empty,
                        SerialNo = string.Empty,
                        AnalyzeMode = string.Empty,
                        ReferenceGroup = string.Empty,
                        SampleItemType = SampleItemType.SAMPLE_ITEM_TYPE_NONE,
                        ChannelType = ChannelType.DEFAULT,
                        ivdType = InstrumentType.INSTRUMENT_INVALID,
                        SampleMode = SampleMode.SAMPLEMODE_INVALID,
                        BloodMode = BloodMode.BLOODMODE_INVALID,
                        ShelfNo = -1,
                        TubeNo = -1,
                        ShelfCode = string.Empty,
                        RackIdentifier = string.Empty,
                        AnalyzeDateTime = NativeDateTime.Empty,
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Reserve3 = string.Empty,
                        Reserve4 = string.Empty
                    };
                }
            }

            /// <summary>
            /// 样本号
            /// </summary>
            public string SampleId
            {
                get { return GenericNativeDefine.GetString(sampleId); }
                // Width 128 matches the SizeConst of sampleId, wider than the 32-byte sample IDs
                // in the other structs.
                set { sampleId = GenericNativeDefine.GetBytes(value, 128); }
            }
            /// <summary>
            /// 操作员
            /// </summary>
            public string Tester
            {
                get { return GenericNativeDefine.GetString(tester); }
                // Width 128 matches the tester buffer.
                set { tester = GenericNativeDefine.GetBytes(value, 128); }
            }
            /// <summary>
            /// 仪器编号
            /// </summary>
            public string SerialNo
            {
                get { return GetString(serialno); }
                // Width 64 for the serial number.
                set { serialno = GetBytes(value, 64); }
            }
            /// <summary>
            /// 分析模式
            /// </summary>
            public string AnalyzeMode
            {
                get { return GetString(analyzeMode); }
                // CRP_FLAG_COUNT for the 32-byte analyzeMode buffer.
                set { analyzeMode = GetBytes(value, CRP_FLAG_COUNT); }
            }
            /// <summary>
            /// 参考组
            /// </summary>
            public string ReferenceGroup
            {
                // Property name and backing field are spelled differently; both refer to the
                // 128-byte reference group buffer.
                get { return GetString(referenceGropup); }
                // Width 128 matches the referenceGropup SizeConst.
                set { referenceGropup = GetBytes(value, 128); }
            }

            /// <summary>
            /// 样本类型
            /// </summary>
            public SampleItemType SampleItemType
            {
                get { return sampleItemType; }
                // Stored as given; Empty uses SAMPLE_ITEM_TYPE_NONE.
                set { sampleItemType = value; }
            }

            /// <summary>
            /// Channel type, passed through unchanged; Empty sets ChannelType.DEFAULT.
            /// </summary>
            public ChannelType ChannelType
            {
                get { return channelType; }
                set { channelType = value; }
            }
            /// <summary>
            /// 仪器类型
            /// </summary>
            public InstrumentType IvdType
            {
                get { return ivdType; }
                // Stored without checks; Empty uses INSTRUMENT_INVALID.
                set { ivdType = value; }
            }

            /// <summary>
            /// 样本模式
            /// </summary>
            public SampleMode SampleMode
            {
                get { return sm; }
                // Empty uses SAMPLEMODE_INVALID here.
                set { sm = value; }
            }

            /// <summary>
            /// 放血模式
            /// </summary>
            public BloodMode BloodMode
            {
                get { return bm; }
                // Empty uses BLOODMODE_INVALID here.
                set { bm = value; }
            }

            /// <summary>
            /// 样本架号
            /// </summary>
            public int ShelfNo
            {
                get { return shelfno; }
                // -1 is the value the field comment prescribes when the analyzer has no shelf
                // number; it is stored as is.
                set { shelfno = value; }
            }

            /// <summary>
            /// 试管号
            /// </summary>
            public int TubeNo
            {
                get { return tubeno; }
                // -1 likewise marks an unsupported tube number.
                set { tubeno = value; }
            }

            /// <summary>
            /// 样本架编码
            /// </summary>
            public string ShelfCode
            {
                get { return GetString(shelfCode); }
                // CRP_FLAG_COUNT for the 32-byte shelfCode buffer.
                set { shelfCode = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 样本架标识
            /// </summary>
            public string RackIdentifier
            {
                get { return GetString(rackIdentifier); }
                // Width 40 matches rackIdentifier, not the 32 used by shelfCode.
                set { rackIdentifier = GetBytes(value, 40); }
            }

            /// <summary>
            /// 分析时间
            /// </summary>
            public NativeDateTime AnalyzeDateTime
            {
                get { return analyzeDateTime; }
                // Stored as given; Empty uses NativeDateTime.Empty.
                set { analyzeDateTime = value; }
            }

            /// <summary>
            /// 备用1
            /// </summary>
            public string Reserve1
            {
                get { return GetString(reserver1); }
                // Reserve1 also backs SampleInnerID below, so writing it changes what
                // SampleInnerID returns.
                set { reserver1 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 备用2
            /// </summary>
            public string Reserve2
            {
                get { return GetString(reserver2); }
                // Same width constant as the other reserves.
                set { reserver2 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 备用3
            /// </summary>
            public string Reserve3
            {
                get { return GetString(reserver3); }
                // Same width constant as the other reserves.
                set { reserver3 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 备用4
            /// </summary>
            public string Reserve4
            {
                get { return GetString(reserver4); }
                // Same width constant as the other reserves.
                set { reserver4 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Prints only the sample ID, sample item type and analysis time, not the full record.
            /// </summary>
            public override string ToString()
            {
                // CurrentCulture affects how AnalyzeDateTime and the enum are formatted.
                return String.Format(System.Globalization.CultureInfo.CurrentCulture, "CommonCtrInfo(SampleId={0}, SampleItemType={1}, AnalyzeDateTime={2})", SampleId, SampleItemType, AnalyzeDateTime);
            }
            /// <summary>
            /// 获取样本唯一侦标识InnerID
            /// </summary>
            public String SampleInnerID
            {
                // No buffer of its own: it returns Reserve1, so the sample's inner ID is read from
                // the first reserve buffer.
                get { return Reserve1; }
            }
        }
    }
}
