/*
 * Defines managed mirrors of the native structs exchanged with the analyzer's native side:
 * worksheet query requests and replies, channel-parameter queries and replies, CRP results with
 * their alarms and reagent blocks, and CRP quality-control information. Every struct uses
 * sequential layout with Pack = 1, so the declaration order of private fields is the byte order of
 * the native block, and nested structs are embedded inline. Text is held as fixed-width byte
 * arrays that the properties convert through GenericNativeDefine.GetString and GetBytes, while
 * fixed-count arrays are rebuilt to a set slot count in their setters. Each struct offers an Empty
 * factory that runs every setter, so a value built from it has its byte arrays allocated and its
 * status preset, which default(T) does not give. PatientInfo adds value equality and hashing for
 * use in comparisons and hashed collections.
 */
namespace Quavito.Hematology.Libcommport
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Description of DataTransNativeMethods.
    /// </summary>
    public partial class DataTransNativeMethods : CommportGenericNativeDefine
    {
        #region Structs

        /// <summary>
        /// Description of PatientInfo.
        /// </summary>
        public partial struct PatientInfo : IEquatable<PatientInfo>
        {
            /// <summary>
            /// Compares the listed fields one by one: the array-like fields with SequenceEqual, so
            /// two records with identical contents match even when they hold distinct array
            /// instances, and the scalar fields such as birthday, age, sampleType and the times
            /// with ==. The &amp;&amp; chain stops at the first field that differs.
            /// </summary>
            public bool Equals(PatientInfo other)
            {
               // SequenceEqual throws ArgumentNullException when either side is null, so both
               // records need these arrays allocated, as PatientInfo.Empty provides; a
               // default(PatientInfo) leaves them null and cannot be compared here.
               return patientType.SequenceEqual(other.patientType)
                   && patientSeriousNo.SequenceEqual(other.patientSeriousNo)
                   && patinetName.SequenceEqual(other.patinetName)
                   && patientLastName.SequenceEqual(other.patientLastName)
                   && sexType.SequenceEqual(other.sexType)
                   && birthday == other.birthday
                   && age == other.age
                   && ageType == other.ageType
                   && referenceGropup.SequenceEqual(other.referenceGropup)
                   && chargeType.SequenceEqual(other.chargeType)
                   && department.SequenceEqual(other.department)
                   && bedNo.SequenceEqual(other.bedNo)
                   && sampleType == other.sampleType
                   && drawTime == other.drawTime
                   && sendTime == other.sendTime
                   && createTime == other.createTime
                   && sender.SequenceEqual(other.sender)
                   && ownerName.SequenceEqual(other.ownerName)
                   && animalType.SequenceEqual(other.animalType)
                   && animalSpecies.SequenceEqual(other.animalSpecies)
                   && genderIDSName.SequenceEqual(other.genderIDSName)
                   && animalSpeciesIndex == other.animalSpeciesIndex;
            }

            /// <summary>
            /// Boxed overload for object-based callers.
            /// </summary>
            public override bool Equals(object obj)
            {
               // The is test yields false for null and for any object that is not a PatientInfo;
               // only then is the value unboxed and handed to the typed Equals.
               return (obj is PatientInfo) && Equals((PatientInfo)obj);
            }

            /// <summary>
            /// Hashes only the serial number. Records that differ elsewhere can share a hash and
            /// are told apart by Equals; anyone changing what Equals compares must keep equal
            /// records producing equal hashes.
            /// </summary>
            public override int GetHashCode()
            {
               return this.PatientSeriousNo.GetHashCode();
            }
        }

        /// <summary>
        /// Description of AckQueryworksheet.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi, Pack = 1)]
        public struct AckQueryworksheet
        {
            /// <summary>CTRL_NAME</summary>
            [MarshalAs(UnmanagedType.I4)]
            private CtrlName ctrlName;

            /// <summary>SampleID</summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] sampleId;

            /// <summary>Serialno</summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            private byte[] serialno;

            /// <summary>AnalyzeMode</summary>
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 32)]
            private byte[] analyzeMode;

            /// <summary>PatientInfo</summary>
            private PatientInfo patientInfo;

            /// <summary>int 需要稀释与否, TestResultFlag_t</summary>
            [MarshalAs(UnmanagedType.I4)]
            private CommonValue needDilute;

            /// <summary>TubePosition</summary>
            private TubePosition position;

            /// <summary>char[MAX_SAMPLE_ORDERNO_SIZE]</summary>
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 128)]
            private byte[] sampleOrderNo;

            /// <summary>
            /// 声明结构变量
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private CommonValue st;

            /// <summary>
            /// Builds a new value on every read and assigns through the setters, so each text field
            /// gets a byte array from GetBytes instead of the null that default(AckQueryworksheet)
            /// would leave. CtrlName is preset to CTRLNAME_QUERYWORKLIST and St starts at
            /// COMMONVALUE_FAIL, so a reply counts as failed until St is set otherwise.
            /// </summary>
            public static AckQueryworksheet Empty
            {
                get
                {
                    // The initializer runs the setters in the order written; that order has no
                    // bearing on the native layout, which follows the field declarations.
                    return new AckQueryworksheet
                        {
                            CtrlName = CtrlName.CTRLNAME_QUERYWORKLIST,
                            SampleId = string.Empty,
                            Serialno = string.Empty,
                            AnalyzeMode = string.Empty,
                            PatientInfo = PatientInfo.Empty,
                            NeedDilute = CommonValue.COMMONVALUE_NO,
                            Position = TubePosition.Empty,
                            SampleOrderNo = string.Empty,
                            St = CommonValue.COMMONVALUE_FAIL
                        };
                }
            }

            /// <summary>
            /// CTRL_NAME
            /// </summary>
            public CtrlName CtrlName
            {
                // ctrlName is marshaled as a 4-byte integer (I4), so the enum crosses to the
                // native side as its numeric code.
                get { return ctrlName; }
                set { ctrlName = value; }
            }

            /// <summary>
            /// SampleID
            /// </summary>
            public string SampleId
            {
                // Converts the 32-byte sampleId buffer back into a string through
                // GenericNativeDefine.GetString.
                get { return GenericNativeDefine.GetString(sampleId); }
                // The width passed here is CRP_FLAG_COUNT while the field is declared with
                // SizeConst 32; SizeConst fixes the field's native width, so the byte count
                // produced here needs to suit it.
                set { sampleId = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Serialno
            /// </summary>
            public string Serialno
            {
                get { return GenericNativeDefine.GetString(serialno); }
                // 64 is the SizeConst of serialno, so the serial number keeps its fixed 64-byte
                // slot in the native block.
                set { serialno = GenericNativeDefine.GetBytes(value, 64); }
            }

            /// <summary>
            /// AnalyzeMode
            /// </summary>
            public string AnalyzeMode
            {
                get { return GenericNativeDefine.GetString(analyzeMode); }
                // analyzeMode is a 32-byte I1 array and, like sampleId, is sized through
                // CRP_FLAG_COUNT.
                set { analyzeMode = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// PatientInfo
            /// </summary>
            public PatientInfo PatientInfo
            {
                // PatientInfo is embedded inline between analyzeMode and needDilute; its own
                // marshaling attributes decide how many bytes it adds to this block.
                get { return patientInfo; }
                set { patientInfo = value; }
            }

            /// <summary>
            /// int 需要稀释与否, TestResultFlag_t
            /// </summary>
            public CommonValue NeedDilute
            {
                // needDilute travels as an I4; Empty presets it to COMMONVALUE_NO.
                get { return needDilute; }
                set { needDilute = value; }
            }

            /// <summary>
            /// TubePosition
            /// </summary>
            public TubePosition Position
            {
                // TubePosition is embedded inline after needDilute, and Empty fills it with
                // TubePosition.Empty.
                get { return position; }
                set { position = value; }
            }

            /// <summary>
            /// char[MAX_SAMPLE_ORDERNO_SIZE]
            /// </summary>
            public string SampleOrderNo
            {
                get { return GenericNativeDefine.GetString(sampleOrderNo); }
                // 128 matches the SizeConst of sampleOrderNo, the widest text field in this
                // struct.
                set { sampleOrderNo = GenericNativeDefine.GetBytes(value, 128); }
            }

            /// <summary>
            /// 声明结构变量
            /// </summary>
            public CommonValue St
            {
                // st is the last field of AckQueryworksheet but sits before sampleOrderNo in
                // EvtQueryWorkSheet. With sequential layout each struct's field order is its
                // native order, so fields cannot be reordered to make the two structs look alike.
                get { return st; }
                set { st = value; }
            }
        }

        /// <summary>
        /// Description of EvtQueryWorkSheet.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct EvtQueryWorkSheet
        {
            /// <summary>SampleID</summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] sampleId;

            /// <summary>Serialno</summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            private byte[] serialNo;

            /// <summary>AnalyzeMode</summary>
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 32)]
            private byte[] analyzeMode;

            /// <summary>int 需要稀释与否(TestResultFlag_t)</summary>
            [MarshalAs(UnmanagedType.I4)]
            private CommonValue needDilute;

            /// <summary>TubePosition</summary>
            private TubePosition position;

            /// <summary>PatientInfo</summary>
            private PatientInfo patientInfo;

            /// <summary>StatusResult</summary>
            [MarshalAs(UnmanagedType.I4)]
            private CommonValue st;

            /// <summary>char[MAX_SAMPLE_ORDERNO_SIZE]</summary>
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 128)]
            private byte[] sampleOrderNo;

            /// <summary>
            /// Same defaults as AckQueryworksheet.Empty except that there is no CtrlName: this
            /// struct has no control-name field, so its native block starts directly with sampleId.
            /// </summary>
            public static EvtQueryWorkSheet Empty
            {
                get
                {
                    // Each text property is assigned string.Empty so its buffer is allocated
                    // before the value is marshaled.
                    return new EvtQueryWorkSheet
                    {
                        SampleId = string.Empty,
                        SerialNo = string.Empty,
                        AnalyzeMode = string.Empty,
                        NeedDilute = CommonValue.COMMONVALUE_NO,
                        Position = TubePosition.Empty,
                        PatientInfo = PatientInfo.Empty,
                        SampleOrderNo = string.Empty,
                        St = CommonValue.COMMONVALUE_FAIL
                    };
                }
            }

            /// <summary>
            /// SampleID
            /// </summary>
            public string SampleId
            {
                get { return GenericNativeDefine.GetString(sampleId); }
                // Sized with CRP_FLAG_COUNT against a 32-byte field, the same as the other
                // SampleId setters in this file.
                set { sampleId = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Serialno
            /// </summary>
            public string SerialNo
            {
                get { return GenericNativeDefine.GetString(serialNo); }
                // The property is spelled SerialNo here but Serialno in the sibling structs; code
                // that copies between them has to use each struct's own name.
                set { serialNo = GenericNativeDefine.GetBytes(value, 64); }
            }

            /// <summary>
            /// AnalyzeMode
            /// </summary>
            public string AnalyzeMode
            {
                get { return GenericNativeDefine.GetString(analyzeMode); }
                // The analyzeMode buffer is declared with ArraySubType I1 and a width of 32.
                set { analyzeMode = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// int 需要稀释与否(TestResultFlag_t)
            /// </summary>
            public CommonValue NeedDilute
            {
                get { return needDilute; }
                // needDilute comes right after analyzeMode here, whereas AckQueryworksheet places
                // PatientInfo between them.
                set { needDilute = value; }
            }

            /// <summary>
            /// TubePosition
            /// </summary>
            public TubePosition Position
            {
                get { return position; }
                // position precedes patientInfo in this struct, the reverse of AckQueryworksheet;
                // the two layouts differ, so values are moved between them property by property,
                // not byte for byte.
                set { position = value; }
            }

            /// <summary>
            /// PatientInfo
            /// </summary>
            public PatientInfo PatientInfo
            {
                get { return patientInfo; }
                // PatientInfo is a struct, so the getter hands back a copy; changes made to the
                // returned value stay out of this struct until it is assigned back.
                set { patientInfo = value; }
            }

            /// <summary>
            /// char[MAX_SAMPLE_ORDERNO_SIZE]
            /// </summary>
            public string SampleOrderNo
            {
                get { return GenericNativeDefine.GetString(sampleOrderNo); }
                // 128 is the SizeConst of sampleOrderNo, which sits last in this layout, after st.
                set { sampleOrderNo = GenericNativeDefine.GetBytes(value, 128); }
            }

            /// <summary>
            /// st is marshaled as an I4 and lies between patientInfo and sampleOrderNo; Empty
            /// starts it at COMMONVALUE_FAIL.
            /// </summary>
            public CommonValue St
            {
                get { return st; }
                set { st = value; }
            }
        }

        /// <summary>
        /// Description of CmdQueryparamresult.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct CmdQueryparamresult
        {
            /// <summary>CTRL_NAME，申请通道参数</summary>
            [MarshalAs(UnmanagedType.I4)]
            private CtrlName ctrlName;

            /// <summary>SampleID</summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] sampleId;

            /// <summary>Serialno</summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            private byte[] serialno;

            /// <summary>int 申请通道参数个数</summary>
            private int paramCount;

            /// <summary>IVD_QUERYPARAM_T[MAX_PARAM_COUNT]申请通道参数数组</summary>
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 10)]
            private IvdQueryParamType[] paramArray;

            /// <summary>
            /// ctrlName is preset to CTRLNAME_QUERYPARAMRESULT. ParamArray is given an empty array,
            /// which its setter widens to 10 QUERYTYPE_INVALID entries, so Empty holds ParamCount 0
            /// alongside a full-size array that the marshaler can lay out.
            /// </summary>
            public static CmdQueryparamresult Empty
            {
                get
                {
                    // The initializer writes the ctrlName field directly rather than through the
                    // CtrlName property; the two set the same storage.
                    return new CmdQueryparamresult
                        {
                            ctrlName = CtrlName.CTRLNAME_QUERYPARAMRESULT,
                            SampleId = string.Empty,
                            Serialno = string.Empty,
                            ParamCount = 0,
                            ParamArray = new IvdQueryParamType[] { }
                        };
                }
            }

            /// <summary>
            /// CTRL_NAME，申请通道参数
            /// </summary>
            public CtrlName CtrlName
            {
                // The control name is carried as an I4 at the front of the block, ahead of
                // sampleId.
                get { return ctrlName; }
                set { ctrlName = value; }
            }

            /// <summary>
            /// SampleID
            /// </summary>
            public string SampleId
            {
                get { return GenericNativeDefine.GetString(sampleId); }
                // The sampleId buffer is 32 bytes, sized through CRP_FLAG_COUNT as in the other
                // structs.
                set { sampleId = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Serialno
            /// </summary>
            public string Serialno
            {
                get { return GenericNativeDefine.GetString(serialno); }
                // 64 matches the SizeConst of serialno.
                set { serialno = GenericNativeDefine.GetBytes(value, 64); }
            }

            /// <summary>
            /// int 申请通道参数个数
            /// </summary>
            public int ParamCount
            {
                // paramCount is stored separately from paramArray, and nothing here keeps it equal
                // to the number of meaningful entries, so callers set both.
                get { return paramCount; }
                set { paramCount = value; }
            }

            /// <summary>
            /// IVD_QUERYPARAM_T[MAX_PARAM_COUNT]申请通道参数数组
            /// </summary>
            public IvdQueryParamType[] ParamArray
            {
                // Returns the stored array itself, not a copy; writing into it changes this value
                // and any struct copy that shares the same array reference.
                get { return paramArray; }
                set
                {
                    // Always starts from a new 10-slot array filled with QUERYTYPE_INVALID, then
                    // copies the caller's entries over its start, so unused slots read as invalid.
                    // Example: a 3-element input gives slots 0 to 2 from the input and 7 trailing
                    // QUERYTYPE_INVALID entries. 10 is the SizeConst of paramArray.
                    paramArray = Enumerable.Repeat(IvdQueryParamType.QUERYTYPE_INVALID, 10).ToArray();
                    // Array.Copy throws ArgumentNullException for a null value and
                    // ArgumentException when value has more than 10 elements. The caller's array
                    // is copied, not kept, so later edits to it do not reach this struct.
                    Array.Copy(value, paramArray, value.Length);
                }
            }
        }

        /// <summary>
        /// Description of AckQueryparam.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct AckQueryparam
        {
            /// <summary>CTRL_NAME，申请通道参数</summary>
            [MarshalAs(UnmanagedType.I4)]
            private CtrlName ctrlName;

            /// <summary>Serialno</summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            private byte[] serialno;

            /// <summary>SampleID</summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] sampleId;

            /// <summary>int 申请通道参数个数</summary>
            private int paramCount;

            /// <summary>StatusResult</summary>
            [MarshalAs(UnmanagedType.I4)]
            private CommonValue st;

            /// <summary>IVD_QUERYPARAM_T[MAX_PARAM_COUNT]申请通道参数数组</summary>
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I1, SizeConst = 10)]
            private QueryCtrParam[] paramArray;

            /// <summary>
            /// Mirrors CmdQueryparamresult.Empty with the same control name, plus St preset to
            /// COMMONVALUE_FAIL. ParamArray receives an empty array that its setter expands to 10
            /// QueryCtrParam.Empty entries.
            /// </summary>
            public static AckQueryparam Empty
            {
                get
                {
                    // The setters run in the order written, and each one allocates the buffer its
                    // field needs.
                    return new AckQueryparam
                        {
                            CtrlName = CtrlName.CTRLNAME_QUERYPARAMRESULT,
                            Serialno = string.Empty,
                            SampleId = string.Empty,
                            ParamCount = 0,
                            ParamArray = new QueryCtrParam[] { },
                            St = CommonValue.COMMONVALUE_FAIL
                        };
                }
            }

            /// <summary>
            /// CTRL_NAME，申请通道参数
            /// </summary>
            public CtrlName CtrlName
            {
                // ctrlName is marshaled as an I4 at the start of the block.
                get { return ctrlName; }
                set { ctrlName = value; }
            }

            /// <summary>
            /// Serialno
            /// </summary>
            public string Serialno
            {
                // serialno comes before sampleId in this struct, the reverse of
                // CmdQueryparamresult; the native block follows this declaration order.
                get { return GenericNativeDefine.GetString(serialno); }
                set { serialno = GenericNativeDefine.GetBytes(value, 64); }
            }

            /// <summary>
            /// SampleID
            /// </summary>
            public string SampleId
            {
                get { return GenericNativeDefine.GetString(sampleId); }
                // The sampleId buffer is 32 bytes, sized through CRP_FLAG_COUNT.
                set { sampleId = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// int 申请通道参数个数
            /// </summary>
            public int ParamCount
            {
                // The count is stored apart from paramArray and is not derived from it, so it has
                // to be set together with the array.
                get { return paramCount; }
                set { paramCount = value; }
            }

            /// <summary>
            /// IVD_QUERYPARAM_T[MAX_PARAM_COUNT]申请通道参数数组
            /// </summary>
            public QueryCtrParam[] ParamArray
            {
                // Returns the stored array, so edits through it affect this value directly.
                get { return paramArray; }
                set
                {
                    // Rebuilds a 10-slot array of QueryCtrParam.Empty and copies the input over
                    // its start. Example: an empty input, as in Empty, leaves all 10 slots at
                    // QueryCtrParam.Empty.
                    paramArray = Enumerable.Repeat(QueryCtrParam.Empty, 10).ToArray();
                    // A null input throws ArgumentNullException and one longer than 10 elements
                    // throws ArgumentException, so at most 10 parameters can be carried.
                    Array.Copy(value, paramArray, value.Length);
                }
            }

            /// <summary>
            /// StatusResult
            /// </summary>
            public CommonValue St
            {
                // st sits between paramCount and paramArray in the native layout, not at the end
                // as in some sibling structs.
                get { return st; }
                set { st = value; }
            }
        }

        /// <summary>
        /// Description of CrpInfo.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct CrpInfo
        {
            /// <summary> 样本管ID CHAR[FLAG_SIZE_32 + 1]</summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] sampleId;

            /// <summary>样本管ID SERIALNO_LEN CHAR[SERIALNO_LEN + 1]</summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
            private byte[] serialno;

            /// <summary> 分析时下位机的当前时间 日期 DATETIME</summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            private NativeDateTime analyzeDateTime;

            /// <summary> 位置信息 TubePosition</summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            private TubePosition position;

            /// <summary> 通道类型 CHANNELTYPE_T</summary>
            private ChannelType channelType;

            /// <summary> 该部件是否计算成功 STATUSRESULT int</summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
            private CommonValue st;

            /// <summary>InnerID</summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 40)]
            private byte[] innerID;

            /// <summary>预留</summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve1;

            /// <summary>预留</summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve2;

            /// <summary>预留</summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve3;

            /// <summary>
            /// Starts every CRP record as failed (COMMONVALUE_FAIL) with ChannelType.DEFAULT, and
            /// runs every text setter so all six byte buffers are allocated for marshaling.
            /// </summary>
            public static CrpInfo Empty
            {
                get
                {
                    // The nested NativeDateTime and TubePosition are filled with their own Empty
                    // values so their inner fields are set as well.
                    return new CrpInfo
                        {
                            SampleId = string.Empty,
                            Serialno = string.Empty,
                            AnalyzeDateTime = NativeDateTime.Empty,
                            Position = TubePosition.Empty,
                            ChannelType = ChannelType.DEFAULT,
                            St = CommonValue.COMMONVALUE_FAIL,
                            InnerID = string.Empty,
                            Reserve1 = string.Empty,
                            Reserve2 = string.Empty,
                            Reserve3 = string.Empty
                        };
                }
            }

            /// <summary>
            /// 样本管ID CHAR[FLAG_SIZE_32 + 1]
            /// </summary>
            public string SampleId
            {
                get { return GenericNativeDefine.GetString(sampleId); }
                // 32-byte sample ID buffer, sized through CRP_FLAG_COUNT.
                set { sampleId = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 样本管ID SERIALNO_LEN CHAR[SERIALNO_LEN + 1]
            /// </summary>
            public string Serialno
            {
                get { return GenericNativeDefine.GetString(serialno); }
                // 64 matches the SizeConst of serialno, which follows sampleId in this layout.
                set { serialno = GenericNativeDefine.GetBytes(value, 64); }
            }

            /// <summary>
            /// 分析时下位机的当前时间 日期 DATETIME
            /// </summary>
            public NativeDateTime AnalyzeDateTime
            {
                // NativeDateTime is marshaled as an embedded struct (UnmanagedType.Struct), inline
                // right after serialno.
                get { return analyzeDateTime; }
                set { analyzeDateTime = value; }
            }

            /// <summary>
            /// 位置信息 TubePosition
            /// </summary>
            public TubePosition Position
            {
                // TubePosition is also embedded inline and precedes channelType.
                get { return position; }
                set { position = value; }
            }

            /// <summary>
            /// 通道类型 CHANNELTYPE_T
            /// </summary>
            public ChannelType ChannelType
            {
                // channelType carries no MarshalAs, so it marshals as its enum's underlying
                // integer type.
                get { return channelType; }
                set { channelType = value; }
            }

            /// <summary>
            /// 该部件是否计算成功 STATUSRESULT int
            /// </summary>
            public CommonValue St
            {
                // st is an I4 status; Empty leaves it at COMMONVALUE_FAIL until a result is marked
                // successful.
                get { return st; }
                set { st = value; }
            }

            /// <summary>
            /// InnerID
            /// </summary>
            public string InnerID
            {
                get { return GenericNativeDefine.GetString(innerID); }
                // innerID is 40 bytes wide, so this setter passes 40 instead of CRP_FLAG_COUNT.
                set { innerID = GenericNativeDefine.GetBytes(value, 40); }
            }

            /// <summary>
            /// 预留
            /// </summary>
            public string Reserve1
            {
                get { return GenericNativeDefine.GetString(reserve1); }
                // The three reserve buffers are 32 bytes each and are sized through
                // CRP_FLAG_COUNT; they are still written so that the layout keeps its full length.
                set { reserve1 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 预留
            /// </summary>
            public string Reserve2
            {
                get { return GenericNativeDefine.GetString(reserve2); }
                // Same sizing as Reserve1.
                set { reserve2 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 预留
            /// </summary>
            public string Reserve3
            {
                get { return GenericNativeDefine.GetString(reserve3); }
                // Same sizing as Reserve1; this is the last field of the CrpInfo block.
                set { reserve3 = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }
        }

        /// <summary>
        /// Description of CrpAlert.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct CrpAlert
        {
            /// <summary> 参数报警信息 bool[MAX_ALARM_VECTOR_LENGTH]</summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            private byte[] crpAlarm;

            /// <summary>
            /// Passes an empty array, which the CrpAlarm setter widens to MAX_ALARM_VECTOR_LENGTH
            /// zeroed bytes, so every alarm flag starts cleared.
            /// </summary>
            public static CrpAlert Empty
            {
                get
                {
                    return new CrpAlert
                        {
                            CrpAlarm = new byte[] { }
                        };
                }
            }

            /// <summary>
            /// 参数报警信息 bool[MAX_ALARM_VECTOR_LENGTH]
            /// </summary>
            public byte[] CrpAlarm
            {
                // Returns the stored buffer itself; each byte stands for one entry of the native
                // bool alarm vector.
                get { return crpAlarm; }
                set
                {
                    // A new array starts zero-filled, so flags past the caller's input read as
                    // cleared. Example: input {1, 0, 1} sets the first three flags and leaves the
                    // rest at 0. The field's SizeConst is 16, so MAX_ALARM_VECTOR_LENGTH governs
                    // how the buffer fits that slot.
                    crpAlarm = new byte[MAX_ALARM_VECTOR_LENGTH];
                    // A null value throws ArgumentNullException, and a value longer than
                    // MAX_ALARM_VECTOR_LENGTH throws ArgumentException.
                    Array.Copy(value, crpAlarm, value.Length);
                }
            }
        }

        /// <summary>
        /// Description of CrpParam.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct CrpParam
        {
            /// <summary> float CRP正常值的下限 fLow</summary>
            [MarshalAs(UnmanagedType.R4)]
            private float low;

            /// <summary> float CRP正常值的上限 fHigh</summary>
            [MarshalAs(UnmanagedType.R4)]
            private float high;

            /// <summary> CHAR[MAX_UNIT_LEN] 单位 Unit</summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] unit;

            /// <summary> float CRP结果 FCrp</summary>
            [MarshalAs(UnmanagedType.R4)]
            private float fCrp;

            /// <summary> float CRP反应量 FReaction</summary>
            [MarshalAs(UnmanagedType.R4)]
            private float fReaction;

            /// <summary> float 未使用 FCrpBlank</summary>
            [MarshalAs(UnmanagedType.R4)]
            private float fCrpBlank;

            /// <summary>CRP显示标记 CrpFlag(CRPFlag)</summary>
            [MarshalAs(UnmanagedType.I4)]
            private CRPFlag crpFlag;

            /// <summary>
            /// Zeroes every float, allocates the unit buffer and sets CrpFlag to DISP_NORMAL.
            /// </summary>
            public static CrpParam Empty
            {
                get
                {
                    // All four float fields are R4, so each one occupies 4 bytes in the packed
                    // block.
                    return new CrpParam
                        {
                            Low = 0f,
                            High = 0f,
                            Unit = string.Empty,
                            FCrp = 0f,
                            FReaction = 0f,
                            FCrpBlank = 0f,
                            CrpFlag = CRPFlag.DISP_NORMAL
                        };
                }
            }

            /// <summary>
            /// CRP正常值的下限 fLow
            /// </summary>
            public float Low
            {
                // low and high bound the normal range, and both are sent as 4-byte floats ahead of
                // the unit text.
                get { return low; }
                set { low = value; }
            }

            /// <summary>
            /// CRP正常值的上限 fHigh
            /// </summary>
            public float High
            {
                get { return high; }
                set { high = value; }
            }

            /// <summary>
            /// CHAR[MAX_UNIT_LEN] 单位 Unit
            /// </summary>
            public string Unit
            {
                get { return GenericNativeDefine.GetString(unit); }
                // The 32-byte unit buffer is sized through CRP_FLAG_COUNT.
                set { unit = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// CRP结果 FCrp
            /// </summary>
            public float FCrp
            {
                // fCrp follows the unit buffer in the layout.
                get { return fCrp; }
                set { fCrp = value; }
            }

            /// <summary>
            /// CRP反应量 FReaction
            /// </summary>
            public float FReaction
            {
                // The reaction value is stored as sent; no computation happens here.
                get { return fReaction; }
                set { fReaction = value; }
            }

            /// <summary>
            /// 未使用 FCrpBlank
            /// </summary>
            public float FCrpBlank
            {
                get { return fCrpBlank; }
                set { fCrpBlank = value; }
            }

            /// <summary>
            /// CRP显示标记 CrpFlag(CRPFlag)
            /// </summary>
            public CRPFlag CrpFlag
            {
                // crpFlag is marshaled as an I4 and closes the CrpParam block.
                get { return crpFlag; }
                set { crpFlag = value; }
            }
        }

        /// <summary>
        /// Description of CrpSpecialParam.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct CrpSpecialParam
        {
            /// <summary> float  fLow</summary>
            [MarshalAs(UnmanagedType.R4)]
            private float low;

            /// <summary> float  fHigh</summary>
            [MarshalAs(UnmanagedType.R4)]
            private float high;

            /// <summary> CHAR[MAX_LOW_HIGH_UNIT_LEN]  Unit</summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType=System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 32)]
            private byte[] unit;

            /// <summary> CHAR[MAX_LOW_HIGH_UNIT_LEN]  FCrpResult</summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, ArraySubType=System.Runtime.InteropServices.UnmanagedType.I1, SizeConst = 32)]
            private byte[] result;

            /// <summary> CRPFlag  fCRPShowFlag</summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
            private int showFlag;

            /// <summary>
            /// Zero bounds, empty unit and result text, and ShowFlag DISP_NORMAL, the same baseline
            /// as CrpParam.Empty.
            /// </summary>
            public static CrpSpecialParam Empty
            {
                get
                {
                    // Assigning ShowFlag goes through the int conversion in its setter, so the
                    // stored field is the numeric value of DISP_NORMAL.
                    return new CrpSpecialParam
                        {
                            Low = 0f,
                            High = 0f,
                            Unit = string.Empty,
                            Result = string.Empty,
                            ShowFlag = CRPFlag.DISP_NORMAL
                        };
                }
            }

            /// <summary>
            /// fLow
            /// </summary>
            public float Low
            {
                // low and high are R4 floats at the start of the block, in the same order as in
                // CrpParam.
                get { return low; }
                set { low = value; }
            }

            /// <summary>
            /// fHigh
            /// </summary>
            public float High
            {
                get { return high; }
                set { high = value; }
            }

            /// <summary>
            /// CHAR[MAX_LOW_HIGH_UNIT_LEN]  Unit
            /// </summary>
            public string Unit
            {
                // The unit buffer is a 32-byte I1 array, sized through CRP_FLAG_COUNT.
                get { return GenericNativeDefine.GetString(unit); }
                set { unit = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// CHAR[MAX_LOW_HIGH_UNIT_LEN]  FCrpResult
            /// </summary>
            public string Result
            {
                // Unlike CrpParam.FCrp, the result here is carried as text in a 32-byte buffer, so
                // any formatting is whatever the text holds.
                get { return GenericNativeDefine.GetString(result); }
                set { result = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// CRPFlag  fCRPShowFlag
            /// </summary>
            public CRPFlag ShowFlag
            {
                // showFlag is kept as a raw int and cast on each access; an integer that matches
                // no CRPFlag member still comes back as that numeric value, because enum casts do
                // not check it.
                get { return (CRPFlag)showFlag; }
                set { showFlag = (int)value; }
            }
        }

        /// <summary>
        /// Description of CtrCRP.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi, Pack = 1)]
        public struct CtrCRP
        {
            /// <summary>
            /// CrpInfo, CrpAlert and CrpParam are laid out inline in this order, followed by four
            /// Reagentinfo blocks and three CrpSpecialParam blocks. With Pack = 1 no padding goes
            /// between them, so this order is the native byte order.
            /// </summary>
            private CrpInfo crpInfo;
            private CrpAlert crpAlert;
            private CrpParam crpParam;

            /// <summary>
            /// Four reagent blocks, each marshaled as an embedded struct in the order dsDiluent,
            /// lcHemolysin, latex, cleanwater.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            private Reagentinfo dsDiluent;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            private Reagentinfo lcHemolysin;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            private Reagentinfo latex;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            private Reagentinfo cleanwater;

            /// <summary>
            /// Three CrpSpecialParam blocks of identical shape, in the order hsCrp, normalCrp,
            /// defaultCrp.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            private CrpSpecialParam hsCrp;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            private CrpSpecialParam normalCrp;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            private CrpSpecialParam defaultCrp;

            /// <summary>
            /// Fills every nested part from its own Empty, so all inner byte arrays are allocated
            /// and the status fields start at COMMONVALUE_FAIL.
            /// </summary>
            public static CtrCRP Empty
            {
                get
                {
                    return new CtrCRP
                    {
                        CrpInfo = CrpInfo.Empty,
                        CrpAlert = CrpAlert.Empty,
                        CrpParam = CrpParam.Empty,
                        DsDiluent = Reagentinfo.Empty,
                        LcHemolysin = Reagentinfo.Empty,
                        Latex = Reagentinfo.Empty,
                        Cleanwater = Reagentinfo.Empty,
                        HsCrp = CrpSpecialParam.Empty,
                        NormalCrp = CrpSpecialParam.Empty,
                        DefaultCrp = CrpSpecialParam.Empty
                    };
                }
            }
            /// <summary>
            /// CrpInfo is a struct, so this getter returns a copy; setting a property on that copy
            /// leaves this CtrCRP unchanged until the copy is assigned back.
            /// </summary>
            public CrpInfo CrpInfo
            {
                get { return crpInfo; }
                set { crpInfo = value; }
            }

            /// <summary>
            /// Returns a copy of the struct, but that copy still shares the crpAlarm array
            /// reference, so writes into CrpAlarm's array show up here.
            /// </summary>
            public CrpAlert CrpAlert
            {
                get { return crpAlert; }
                set { crpAlert = value; }
            }

            /// <summary>
            /// Same value semantics as CrpInfo: edits to the returned CrpParam need to be assigned
            /// back.
            /// </summary>
            public CrpParam CrpParam
            {
                get { return crpParam; }
                set { crpParam = value; }
            }

            public Reagentinfo DsDiluent
            {
                get { return dsDiluent; }
                set { dsDiluent = value; }
            }

            public Reagentinfo LcHemolysin
            {
                get { return lcHemolysin; }
                set { lcHemolysin = value; }
            }

            public Reagentinfo Latex
            {
                get { return latex; }
                set { latex = value; }
            }

            public Reagentinfo Cleanwater
            {
                get { return cleanwater; }
                set { cleanwater = value; }
            }

            /// <summary>
            /// CrpSpecialParam is a struct, so HsCrp, NormalCrp and DefaultCrp each return copies
            /// that must be reassigned after they are changed.
            /// </summary>
            public CrpSpecialParam HsCrp
            {
                get { return hsCrp; }
                set { hsCrp = value; }
            }

            public CrpSpecialParam NormalCrp
            {
                get { return normalCrp; }
                set { normalCrp = value; }
            }

            public CrpSpecialParam DefaultCrp
            {
                get { return defaultCrp; }
                set { defaultCrp = value; }
            }
        }

        /// <summary>
        /// Description of QcCrpInfo.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public partial struct QcCrpInfo
        {
            /// <summary> 样本管ID SERIALNO_LEN CHAR[MAX_SERIALNO_LEN + 1]</summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
            private byte[] serialno;

            /// <summary> 样品ID CHAR[FLAG_SIZE_32 + 1]</summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] sampleId;

            //质控数据批号 CHAR[FLAG_SIZE_32 + 1]
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] lotNo;

            /// <summary> 测试者 CHAR[FLAG_SIZE_32 + 1]</summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] tester;

            /// <summary> 质控类型 QCTYPE_T</summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
            private QcType type;

            /// <summary> 记数，本批次质控的文件个数  int</summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
            private int fileNo;

            /// <summary> 通道类型 CHANNELTYPE_T</summary>
            private ChannelType channelType;

            /// <summary> 该部件是否计算成功 STATUSRESULT</summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
            private CommonValue st;
            /// <summary>
            /// innerID and the three reserve buffers follow st in this layout, with 40 and 32 bytes
            /// as their SizeConst widths.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 40)]
            private byte[] innerID;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve1;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve2;
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve3;

            /// <summary>
            /// Starts a QC record as QCTYPE_LJ with FileNo 0, ChannelType.DEFAULT and St
            /// COMMONVALUE_FAIL, and allocates every text buffer through the setters.
            /// </summary>
            public static QcCrpInfo Empty
            {
                get
                {
                    // Text setters run before the enum and int setters here, but the native order
                    // is still fixed by the field declarations.
                    return new QcCrpInfo
                        {
                            Serialno = string.Empty,
                            SampleId = string.Empty,
                            LotNo = string.Empty,
                            Tester = string.Empty,
                            Type = QcType.QCTYPE_LJ,
                            FileNo = 0,
                            ChannelType = ChannelType.DEFAULT,
                            St = CommonValue.COMMONVALUE_FAIL,
                            InnerID = string.Empty,
                            Reserve1 = string.Empty,
                            Reserve2 = string.Empty,
                            Reserve3 = string.Empty
                        };
                }
            }

            /// <summary>
            /// 样本管ID SERIALNO_LEN CHAR[MAX_SERIALNO_LEN + 1]
            /// </summary>
            public string Serialno
            {
                get { return GenericNativeDefine.GetString(serialno); }
                // serialno is first in this layout, ahead of sampleId, the reverse of CrpInfo; the
                // two blocks are not interchangeable byte for byte.
                set { serialno = GenericNativeDefine.GetBytes(value, 64); }
            }

            /// <summary>
            /// 样品ID CHAR[FLAG_SIZE_32 + 1]
            /// </summary>
            public string SampleId
            {
                get { return GenericNativeDefine.GetString(sampleId); }
                // The 32-byte sample ID buffer is sized through CRP_FLAG_COUNT.
                set { sampleId = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 质控数据批号 CHAR[FLAG_SIZE_32 + 1]
            /// </summary>
            public string LotNo
            {
                get { return GenericNativeDefine.GetString(lotNo); }
                // The lot number uses the same 32-byte width as sampleId and tester.
                set { lotNo = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 测试者 CHAR[FLAG_SIZE_32 + 1]
            /// </summary>
            public string Tester
            {
                get { return GenericNativeDefine.GetString(tester); }
                // The tester name sits in a 32-byte buffer that follows lotNo.
                set { tester = GenericNativeDefine.GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// 质控类型 QCTYPE_T
            /// </summary>
            public QcType Type
            {
                // type is marshaled as an I4, so the QC type is sent as its numeric code.
                get { return type; }
                set { type = value; }
            }

            /// <summary>
            /// 记数，本批次质控的文件个数  int
            /// </summary>
            public int FileNo
            {
                // fileNo is a plain I4 count with no range check here; Empty sets it to 0.
                get { return fileNo; }
                set { fileNo = value; }
            }

            /// <summary>
            /// 通道类型 CHANNELTYPE_T
            /// </summary>
            public ChannelType ChannelType
            {
                // channelType has no MarshalAs and marshals as its enum's underlying type, the
                // same as in CrpInfo.
                get { return channelType; }
                set { channelType = value; }
            }

            /// <summary>
            /// 该部件是否计算成功 STATUSRESULT
            /// </summary>
            public CommonValue St
            {
                // st is an I4 status that Empty leaves at COMMONVALUE_FAIL until the QC
                // calculation reports success.
                get { return st; }
                set { st = value; }
            }
        }

        #endregion
    }
}
