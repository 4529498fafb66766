using System.Runtime.InteropServices;
using System.Globalization;
using System;

namespace Quavito.Hematology.Libcommport
{
    /// <summary>
    /// Data TransPort NativeMethods.
    /// </summary>
    public partial class DataTransNativeMethods : CommportGenericNativeDefine
    {
        /// <summary>
        /// 公共控制命令的事件.
        /// </summary>
        public partial struct EvtCommonCtr
        {
            /// <summary>
            /// Gets or sets 新增ID标志 0-标本ID，1-病人ID.
            /// </summary>
            public int PatientInfoFlag { get => this.patientInfoFlag; set => this.patientInfoFlag = value; }

            /// <summary>
            /// Gets or sets 兼容血球老的病人ID：标本ID和病人ID共用的情况.
            /// </summary>
            public PatientInfo PatientInfo { get => this.patientInfo; set => this.patientInfo = value; }

            /// <summary>
            /// ToString.
            /// </summary>
            /// <returns>String.<seealso cref="String"/></returns>
            public override string ToString()
            {
                // Only the info member is printed. PatientInfoFlag and PatientInfo do not appear
                // in this dump.
                return string.Format(CultureInfo.CurrentCulture, "EvtCommonCtr(info={0})", this.info);
            }
        }

        /// <summary>
        /// 通用质控样本确认结构体.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct EvtConfirmCtrResult
        {
            /// <summary>
            /// Field order here is the native record's byte order, because LayoutKind.Sequential
            /// lays fields out as declared. Moving, adding or resizing a field shifts every later
            /// offset the native layer reads. Each SizeConst is that field's fixed byte count, and
            /// the length its property setter passes to GetBytes should match it so the marshalled
            /// record keeps its declared size. ArraySubType I1 copies the bytes as they are; all
            /// text conversion happens in GetString and GetBytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40, ArraySubType = UnmanagedType.I1)]
            private byte[] innerID;

            /// <summary>
            /// 标本号.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] sampleId;

            /// <summary>
            /// 检测日期.
            /// </summary>
            private NativeDateTime analyzeDateTime;

            /// <summary>
            /// 编号.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.I1)]
            private byte[] serialno;

            /// <summary>
            /// 备用.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve1;

            /// <summary>
            /// 备用.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve2;

            /// <summary>
            /// 备用.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve3;

            /// <summary>
            /// Gets an empty instance of <seealso cref="EvtConfirmCtrResult"/>.
            /// </summary>
            public static EvtConfirmCtrResult Empty
            {
                // Each read builds a new instance with newly assigned buffers, so a caller that
                // fills one Empty value does not affect later reads.
                get
                {
                    // Build blank records from Empty rather than new() or default. Those leave
                    // every byte[] field null, while Empty sends each text field through its
                    // setter so each buffer is created at its declared length. Because the setters
                    // replace the array reference instead of writing into it, changing a property
                    // on a copy of this struct does not alter the original.
                    return new EvtConfirmCtrResult()
                    {
                        InnerId = string.Empty,
                        SampleId = string.Empty,
                        AnalyzeDateTime = NativeDateTime.Empty,
                        Serialno = string.Empty,
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Reserve3 = string.Empty
                    };
                }
            }

            /// <summary>
            /// Gets or sets 标本ID.
            /// 例如EQC01,EQC03等.
            /// </summary>
            public string InnerId { get => GetString(this.innerID); set => innerID = GetBytes(value, 40); }

            /// <summary>
            /// Gets or sets 标本号.
            /// </summary>
            public string SampleId { get => GetString(this.sampleId); set => sampleId = GetBytes(value, 128); }

            /// <summary>
            /// Gets or sets 检测日期.
            /// </summary>
            public NativeDateTime AnalyzeDateTime { get => this.analyzeDateTime; set => this.analyzeDateTime = value; }

            /// <summary>
            /// Gets or sets 编号.
            /// </summary>
            public string Serialno { get => GetString(this.serialno); set => serialno = GetBytes(value, 64); }

            /// <summary>
            /// Gets or sets 备用1.
            /// </summary>
            public string Reserve1 { get => GetString(this.reserve1); set => reserve1 = GetBytes(value, CRP_FLAG_COUNT); }

            /// <summary>
            /// Gets or sets 备用2.
            /// </summary>
            public string Reserve2 { get => GetString(this.reserve2); set => reserve2 = GetBytes(value, CRP_FLAG_COUNT); }

            /// <summary>
            /// Gets or sets 备用3.
            /// </summary>
            public string Reserve3 { get => GetString(this.reserve3); set => reserve3 = GetBytes(value, CRP_FLAG_COUNT); }

            /// <summary>
            /// ToString.
            /// </summary>
            /// <returns>String.<seealso cref="String"/></returns>
            public override string ToString()
            {
                // All seven fields are printed, reserve buffers included. An empty buffer shows as
                // nothing after its equals sign.
                return string.Format(
                    CultureInfo.CurrentCulture,
                    "EvtConfirmCtrResult(InnerId={0}, SampleId={1}, AnalyzeDateTime={2}, Serialno={3}, Reserve1={4}, Reserve2={5}, Reserve3={6})",
                    this.InnerId,
                    this.SampleId,
                    this.AnalyzeDateTime,
                    this.Serialno,
                    this.Reserve1,
                    this.Reserve2,
                    this.Reserve3);
            }
        }

        /// <summary>
        /// 工作单改变事件.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct EvtNotifyWorksheetChange
        {
            /// <summary>
            /// 工作单信息.
            /// </summary>
#pragma warning disable SA1306, CA1823 // Field names should begin with lower-case letter
            private WorksheetInfoEx worksheetInfo;

#pragma warning restore SA1306, CA1823 // Field names should begin with lower-case letter

            /// <summary>
            /// Gets an empty instance of <seealso cref="EvtNotifyWorksheetChange"/> struct.
            /// </summary>
            public static EvtNotifyWorksheetChange Empty
            {
                // This sets the backing field directly with WorksheetInfoEx.Empty, so the nested
                // record's buffers and -1 markers are filled in. The nested struct is marshalled
                // inline, so this record's native size is the whole WorksheetInfoEx layout.
                get { return new EvtNotifyWorksheetChange() { worksheetInfo = WorksheetInfoEx.Empty }; }
            }

            /// <summary>
            /// Gets or sets 工作单信息.
            /// </summary>
            public WorksheetInfoEx WorksheetInfo { get => this.worksheetInfo; set => this.worksheetInfo = value; }

            /// <summary>
            /// 转换为字符串.
            /// </summary>
            /// <returns>转换后的字符串.<seealso cref="String"/></returns>
            public override string ToString() => this.worksheetInfo.ToString();
        }

        /// <summary>
        /// 查询工作单.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CmdCommonQueryworksheet
        {
            /// <summary>
            /// 标本Id.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] sampleId;

            /// <summary>
            /// 测量SN.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.I1)]
            private byte[] serialno;

            /// <summary>
            /// 试管位子(非样本架中显示位置).
            /// </summary>
            private CommonTubePosition position;

            /// <summary>
            /// 样本类型.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private SampleItemType sampleItemType;

            /// <summary>
            /// 扩展,用于多条数据查询.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve1;

            /// <summary>
            /// 备用.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve2;

            /// <summary>
            /// 备用.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve3;

            /// <summary>
            /// 备用.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve4;

            /// <summary>
            /// Gets an empty instance of <seealso cref="CmdCommonQueryworksheet"/>.
            /// </summary>
            public static CmdCommonQueryworksheet Empty
            {
                // Each read returns a newly built instance.
                get
                {
                    // SampleItemType is set to SAMPLE_ITEM_TYPE_NONE and Position to
                    // CommonTubePosition.Empty, so a query built from Empty names no tube and no
                    // sample type until the caller sets them. All four reserve buffers are
                    // allocated even though only Reserve1 has a defined use.
                    return new CmdCommonQueryworksheet()
                    {
                        SampleId = string.Empty,
                        Serialno = string.Empty,
                        Position = CommonTubePosition.Empty,
                        SampleItemType = SampleItemType.SAMPLE_ITEM_TYPE_NONE,
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Reserve3 = string.Empty,
                        Reserve4 = string.Empty,
                    };
                }
            }

            /// <summary>
            /// Gets or sets 标本Id.
            /// </summary>
            public string SampleId { get => GetString(this.sampleId); set => sampleId = GetBytes(value, 128); }

            /// <summary>
            /// Gets or sets 测量SN.
            /// </summary>
            public string Serialno { get => GetString(this.serialno); set => serialno = GetBytes(value, 64); }

            /// <summary>
            /// Gets or sets 试管位子(非样本架中显示位置).
            /// </summary>
            public CommonTubePosition Position { get => this.position; set => this.position = value; }

            /// <summary>
            /// Gets or sets 样本类型.
            /// </summary>
            public SampleItemType SampleItemType { get => this.sampleItemType; set => this.sampleItemType = value; }

            /// <summary>
            /// Gets or sets 扩展,用于多条数据查询.
            /// </summary>
            public string Reserve1 { get => GetString(this.reserve1); set => reserve1 = GetBytes(value, CRP_FLAG_COUNT); }

            /// <summary>
            /// Gets or sets 备用2.
            /// </summary>
            public string Reserve2 { get => GetString(this.reserve2); set => reserve2 = GetBytes(value, CRP_FLAG_COUNT); }

            /// <summary>
            /// Gets or sets 备用3.
            /// </summary>
            public string Reserve3 { get => GetString(this.reserve3); set => reserve3 = GetBytes(value, CRP_FLAG_COUNT); }

            /// <summary>
            /// Gets or sets 备用4.
            /// </summary>
            public string Reserve4 { get => GetString(this.reserve4); set => reserve4 = GetBytes(value, CRP_FLAG_COUNT); }

            /// <summary>
            /// GetExtra1.
            /// </summary>
            /// <returns>String[].<seealso cref="string"/></returns>
            public string[] GetExtra1()
            {
                // Reserve1 holds the extra values of a multi-record query packed into one 32-byte
                // field. GetExtra1 must use the split that matches the join in SetExtra1,
                // otherwise values written by one side will not read back on the other.
                return SplitQueryWorkSheetExtra(this.Reserve1);
            }

            /// <summary>
            /// SetExtra1.
            /// </summary>
            /// <param name="extra1">String []. <seealso cref="string"/>.</param>
            public void SetExtra1(params string[] extra1)
            {
                // The joined text replaces all of Reserve1, so an earlier value is lost, not
                // appended to. Calling with no arguments passes an empty array, not null.
                // Everything joined must fit in the 32-byte native field, because nothing past
                // that length can travel in the record.
                this.Reserve1 = JoinQueryWorkSheetExtra(extra1);
            }

            /// <summary>
            /// ToString.
            /// </summary>
            /// <returns>String.<seealso cref="String"/></returns>
            public override string ToString()
            {
                // SampleItemType is not included in this dump. Check it separately when a query
                // logs with unexpected results.
                return string.Format(
                    CultureInfo.CurrentCulture,
                    "CmdCommonqueryworksheet(SampleId={0}, Serialno={1}, Position={2}, Reserve1={3}, Reserve2={4}, Reserve3={5}, Reserve4={6})",
                    this.SampleId,
                    this.Serialno,
                    this.Position,
                    this.Reserve1,
                    this.Reserve2,
                    this.Reserve3,
                    this.Reserve4);
            }
        }

        /// <summary>
        /// 查询工作单[MULTI].
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CmdCommonQueryworksheetMulti
        {
            /// <summary>
            /// 仪器序列号.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.I1)]
            private byte[] serialno;

            /// <summary>
            /// 工作单详细信息.
            /// </summary>
            private WorksheetInfoEx worksheetCondition;

            /// <summary>
            /// 扩展,用于多条数据查询.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve1;

            /// <summary>
            /// 备用.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve2;

            /// <summary>
            /// 备用.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve3;

            /// <summary>
            /// 备用.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve4;

            /// <summary>
            /// Gets an empty instance of <seealso cref="CmdCommonQueryworksheetMulti"/>.
            /// </summary>
            public static CmdCommonQueryworksheetMulti Empty
            {
                // Each read returns a newly built instance.
                get
                {
                    // WorksheetCondition starts from WorksheetInfoEx.Empty, so unset condition
                    // fields carry that struct's -1 and -100000 markers instead of zeros. Its
                    // nested buffers are allocated, which is needed because the whole nested
                    // record is marshalled inline.
                    return new CmdCommonQueryworksheetMulti()
                    {
                        Serialno = string.Empty,
                        WorksheetCondition = WorksheetInfoEx.Empty,
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Reserve3 = string.Empty,
                        Reserve4 = string.Empty,
                    };
                }
            }

            /// <summary>
            /// Gets or sets 测量SN.
            /// </summary>
            public string Serialno { get => GetString(this.serialno); set => serialno = GetBytes(value, 64); }

            /// <summary>
            /// Gets or sets 工作单详细信息.
            /// </summary>
            public WorksheetInfoEx WorksheetCondition { get => this.worksheetCondition; set => this.worksheetCondition = value; }

            /// <summary>
            /// Gets or sets 扩展,用于多条数据查询.
            /// </summary>
            public string Reserve1 { get => GetString(this.reserve1); set => reserve1 = GetBytes(value, CRP_FLAG_COUNT); }

            /// <summary>
            /// Gets or sets reserve2备用2.
            /// </summary>
            public string Reserve2 { get => GetString(this.reserve2); set => reserve2 = GetBytes(value, CRP_FLAG_COUNT); }

            /// <summary>
            /// Gets or sets 备用3.
            /// </summary>
            public string Reserve3 { get => GetString(this.reserve3); set => reserve3 = GetBytes(value, CRP_FLAG_COUNT); }

            /// <summary>
            /// Gets or sets 备用4.
            /// </summary>
            public string Reserve4 { get => GetString(this.reserve4); set => reserve4 = GetBytes(value, CRP_FLAG_COUNT); }

            /// <summary>
            /// GetExtra1.
            /// </summary>
            /// <returns>String[].<seealso cref="string"/></returns>
            public string[] GetExtra1()
            {
                // This reads Reserve1 back through the split that pairs with the join used in
                // SetExtra1.
                return SplitQueryWorkSheetExtra(this.Reserve1);
            }

            /// <summary>
            /// SetExtra1.
            /// </summary>
            /// <param name="extra1">String []. <seealso cref="string"/>.</param>
            public void SetExtra1(params string[] extra1)
            {
                // The same join as in CmdCommonQueryworksheet, written into this record's own
                // Reserve1. It replaces any earlier content and is bound by the same 32-byte
                // limit.
                this.Reserve1 = JoinQueryWorkSheetExtra(extra1);
            }

            /// <summary>
            /// ToString.
            /// </summary>
            /// <returns>String.<seealso cref="String"/></returns>
            public override string ToString()
            {
                // The nested WorksheetCondition dump is placed inline without a label of its own,
                // so its fields follow Serialno directly in the log line.
                return string.Format(
                    CultureInfo.CurrentCulture,
                    "CmdCommonqueryworksheetMulti(Serialno={0}, {1}, Reserve1={2}, Reserve2={3}, Reserve3={4}, Reserve4={5})",
                    this.Serialno,
                    this.WorksheetCondition.ToString(),
                    this.Reserve1,
                    this.Reserve2,
                    this.Reserve3,
                    this.Reserve4);
            }
        }

        /// <summary>
        /// 工作单信息.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WorksheetInfo
        {
#pragma warning disable SA1306, CA1823 // Field names should begin with lower-case letter

            /// <summary>
            /// 病人类别
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] patientType;

            /// <summary>
            /// 病人编号
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] patientSeriousNo;

            /// <summary>
            /// 病人名字（包括中间名.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] patinetName;

            /// <summary>
            /// 病人黑际名字.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] patientLastName;

            /// <summary>
            /// 性别.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] gender;

            /// <summary>
            /// 出生日期.
            /// </summary>
            private NativeDateTime birthday;

            /// <summary>
            /// 年龄.
            /// </summary>
            [MarshalAs(UnmanagedType.R4)]
            private float age;

            /// <summary>
            /// 年龄单位,参考<see cref="AgeUnit"/>定义.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private AgeUnit ageType;

            /// <summary>
            /// 如果血球仪能提供参考组功能，则会有这个字段.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] referenceGropup;

            /// <summary>
            /// 收费类型(暂时没有意义).
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] chargeType;

            /// <summary>
            /// 科室名称(依据工作单要求).
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] department;

            /// <summary>
            /// 床号(依据工作单要求).
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] bedNo;

            /// <summary>
            /// 样本类型.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private SampleItemType sampleItemType;

            /// <summary>
            /// 采血时间.
            /// </summary>
            private NativeDateTime drawTime;

            /// <summary>
            /// 送检时间.
            /// </summary>
            private NativeDateTime sendTime;

            /// <summary>
            /// 送检人.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] sender;

            /// <summary>
            /// 备用.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve1;

            /// <summary>
            /// 备用.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve2;

            /// <summary>
            /// 备用.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve3;

            /// <summary>
            /// 备用.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve4;

#pragma warning restore SA1306, CA1823 // Field names should begin with lower-case letter

            /// <summary>
            /// Gets an empty instance of <seealso cref="WorksheetInfo"/>.
            /// </summary>
            public static WorksheetInfo Empty
            {
                // Each read builds a new instance, so records taken from Empty never share the
                // same byte arrays.
                get
                {
                    // Age starts at -100000 with AGEUNIT_NONE, not at 0. Code that checks whether
                    // an age was given must compare against this exact value, and
                    // WorksheetInfoEx.Empty uses the same value. Every string and date field goes
                    // through its setter or NativeDateTime.Empty, so no byte array is left null as
                    // it would be in default(WorksheetInfo).
                    return new WorksheetInfo()
                    {
                        PatientType = string.Empty,
                        PatientSeriousNo = string.Empty,
                        PatinetName = string.Empty,
                        PatientLastName = string.Empty,
                        Gender = string.Empty,
                        Birthday = NativeDateTime.Empty,
                        Age = -100000,
                        AgeType = AgeUnit.AGEUNIT_NONE,
                        ReferenceGropup = string.Empty,
                        ChargeType = string.Empty,
                        Department = string.Empty,
                        BedNo = string.Empty,
                        SampleItemType = SampleItemType.SAMPLE_ITEM_TYPE_NONE,
                        DrawTime = NativeDateTime.Empty,
                        SendTime = NativeDateTime.Empty,
                        Sender = string.Empty,
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Reserve3 = string.Empty,
                        Reserve4 = string.Empty,
                    };
                }
            }

            /// <summary>
            /// Gets or sets 病人类别.
            /// </summary>
            public string PatientType { get => GetString(this.patientType); set => patientType = GetBytes(value, 128); }

            /// <summary>
            /// Gets or sets 病人编号.
            /// </summary>
            public string PatientSeriousNo { get => GetString(this.patientSeriousNo); set => patientSeriousNo = GetBytes(value, 128); }

            /// <summary>
            /// Gets or sets 病人名字（包括中间名）.
            /// </summary>
            public string PatinetName { get => GetString(this.patinetName); set => patinetName = GetBytes(value, 128); }

            /// <summary>
            /// Gets or sets 病人黑际名字.
            /// </summary>
            public string PatientLastName { get => GetString(this.patientLastName); set => patientLastName = GetBytes(value, 128); }

            /// <summary>
            /// Gets or sets 性别.
            /// </summary>
            public string Gender { get => GetString(this.gender); set => gender = GetBytes(value, 128); }

            /// <summary>
            /// Gets or sets 出生日期.
            /// </summary>
            public NativeDateTime Birthday { get => this.birthday; set => this.birthday = value; }

            /// <summary>
            /// Gets or sets 年龄.
            /// </summary>
            public float Age { get => this.age; set => this.age = value; }

            /// <summary>
            /// Gets or sets 年龄单位,参考<see cref="AgeUnit"/>定义.
            /// </summary>
            public AgeUnit AgeType { get => this.ageType; set => this.ageType = value; }

            /// <summary>
            /// Gets or sets 如果血球仪能提供参考组功能，则会有这个字段.
            /// </summary>
            public string ReferenceGropup { get => GetString(this.referenceGropup); set => referenceGropup = GetBytes(value, 128); }

            /// <summary>
            /// Gets or sets 收费类型(暂时没有意义).
            /// </summary>
            public string ChargeType { get => GetString(this.chargeType); set => chargeType = GetBytes(value, 128); }

            /// <summary>
            /// Gets or sets 科室名称(依据工作单要求).
            /// </summary>
            public string Department { get => GetString(this.department); set => department = GetBytes(value, 128); }

            /// <summary>
            /// Gets or sets 床号(依据工作单要求).
            /// </summary>
            public string BedNo { get => GetString(this.bedNo); set => bedNo = GetBytes(value, 128); }

            /// <summary>
            /// Gets or sets 样本类型.
            /// </summary>
            public SampleItemType SampleItemType { get => this.sampleItemType; set => this.sampleItemType = value; }

            /// <summary>
            /// Gets or sets 采血时间.
            /// </summary>
            public NativeDateTime DrawTime { get => this.drawTime; set => this.drawTime = value; }

            /// <summary>
            /// Gets or sets 送检时间.
            /// </summary>
            public NativeDateTime SendTime { get => this.sendTime; set => this.sendTime = value; }

            /// <summary>
            /// Gets or sets 送检人.
            /// </summary>
            public string Sender { get => GetString(this.sender); set => sender = GetBytes(value, 128); }

            /// <summary>
            /// Gets or sets 备用.
            /// </summary>
            public string Reserve1 { get => GetString(this.reserve1); set => reserve1 = GetBytes(value, CRP_FLAG_COUNT); }

            /// <summary>
            /// Gets or sets 备用.
            /// </summary>
            public string Reserve2 { get => GetString(this.reserve2); set => reserve2 = GetBytes(value, CRP_FLAG_COUNT); }

            /// <summary>
            /// Gets or sets 备用.
            /// </summary>
            public string Reserve3 { get => GetString(this.reserve3); set => reserve3 = GetBytes(value, CRP_FLAG_COUNT); }

            /// <summary>
            /// Gets or sets 备用.
            /// </summary>
            public string Reserve4 { get => GetString(this.reserve4); set => reserve4 = GetBytes(value, CRP_FLAG_COUNT); }

            /// <summary>
            /// Generate ToString.
            /// </summary>
            /// <returns>String.<seealso cref="String"/></returns>
            public override string ToString()
            {
                // CurrentCulture is used for formatting, so Age prints with the machine's decimal
                // separator. An unset age appears as -100000, not as blank. NativeDateTime and
                // enum fields print through their own ToString.
                return string.Format(
                    CultureInfo.CurrentCulture,
                    "WorksheetInfo(PatientType={0}, PatientSeriousNo={1}, PatinetName={2}, PatientLastName={3}, Gender={4}, Birthday={5}, Age={6}, AgeType={7}, ReferenceGropup={8}, ChargeType={9}, Department={10}, BedNo={11}, SampleItemType={12}, DrawTime={13}, SendTime={14}, Sender={15}, Reserve1={16}, Reserve2={17}, Reserve3={18}, Reserve4={19})",
                    this.PatientType,
                    this.PatientSeriousNo,
                    this.PatinetName,
                    this.PatientLastName,
                    this.Gender,
                    this.Birthday,
                    this.Age,
                    this.AgeType,
                    this.ReferenceGropup,
                    this.ChargeType,
                    this.Department,
                    this.BedNo,
                    this.SampleItemType,
                    this.DrawTime,
                    this.SendTime,
                    this.Sender,
                    this.Reserve1,
                    this.Reserve2,
                    this.Reserve3,
                    this.Reserve4);
            }
        }

        /// <summary>
        /// 工作单扩展信息.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public partial struct WorksheetInfoEx : IEquatable<WorksheetInfoEx>
        {
#pragma warning disable SA1306, CA1823 // Field names should begin with lower-case letter

            /// <summary>
            /// 标识(如果标本ID为空，则为标本T00000，如果不为空，则T+标本ID序列)
            /// 如果条形码管，则为条形码号+标本类型标识).
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40, ArraySubType = UnmanagedType.I1)]
            private byte[] identifier;

            /// <summary>
            /// 标本号
            /// 标本号由字母，数字和‘-’三种字符组成.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] sampleId;

            /// <summary>
            /// 检测模式.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I1)]
            private byte[] analyzeMode;

            /// <summary>
            /// 试管架号.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int rackNO;

            /// <summary>
            /// 试管位置.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int tubeNO;

            /// <summary>
            /// 登记时间.
            /// </summary>
            private NativeDateTime createTime;

            /// <summary>
            /// 登记人.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] createUser;

            /// <summary>
            /// 样本模式 -1:SAMPLEMODE_INVALID 0-正常样本 1-急诊样本 2-校准 3-EQC 4-LEVEL 5-比对样本 6-复查样本化.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private BloodMode bloodMode;

            /// <summary>
            /// 试管状态.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private TubeOrderState tubeOrderState;

            /// <summary>
            /// 病人类型.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] patientType;

            /// <summary>
            /// 病人种类.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] patientSpecies;

            /// <summary>
            /// 病理编号.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] patientSeriousNo;

            /// <summary>
            /// 畜主名.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] ownerName;

            /// <summary>
            /// 畜名.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] animalName;

            /// <summary>
            /// 性别.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] gender;

            /// <summary>
            /// 出生日期.
            /// </summary>
            private NativeDateTime birthday;

            /// <summary>
            /// 年龄.
            /// </summary>
            [MarshalAs(UnmanagedType.R4)]
            private float age;

            /// <summary>
            /// 年龄单位,参考<see cref="AgeUnit"/>定义.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private AgeUnit ageType;

            /// <summary>
            /// 如果血球仪能提供参考组功能，则会有这个字段.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] referenceGropup;

            /// <summary>
            /// 样本类型.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private SampleItemType sampleItemType;

            /// <summary>
            /// 采血时间.
            /// </summary>
            private NativeDateTime drawTime;

            /// <summary>
            /// 送检时间.
            /// </summary>
            private NativeDateTime sendTime;

            /// <summary>
            /// 送检人.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] sender;

            /// <summary>
            /// 备用.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve1;

            /// <summary>
            /// 备用.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve2;

            /// <summary>
            /// 备用.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve3;

            /// <summary>
            /// 备用.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve4;

#pragma warning restore SA1306, CA1823 // Field names should begin with lower-case letter

            /// <summary>
            /// Gets an empty instance of <seealso cref="WorksheetInfoEx"/>.
            /// </summary>
            public static WorksheetInfoEx Empty
            {
                // Each read returns a newly built instance.
                get
                {
                    // Numeric and enum fields are set to -1 here, not left at 0: RackNO, TubeNO,
                    // BloodMode (BLOODMODE_INVALID) and TubeOrderState. A default instance would
                    // report rack 0, tube 0 and whatever member has value 0. TubeOrderState is a
                    // cast of -1 rather than a named member, so a switch over its members will not
                    // match an empty record. Age is -100000, the same value WorksheetInfo.Empty
                    // uses. Every text field that goes through its setter gets its buffer
                    // allocated instead of staying null.
                    return new WorksheetInfoEx()
                    {
                        Identifier = string.Empty,
                        SampleId = string.Empty,
                        AnalyzeMode = string.Empty,
                        RackNO = -1,
                        TubeNO = -1,
                        CreateTime = NativeDateTime.Empty,
                        CreateUser = string.Empty,
                        BloodMode = BloodMode.BLOODMODE_INVALID,
                        TubeOrderState = (TubeOrderState)(-1),
                        PatientType = string.Empty,
                        PatientSeriousNo = string.Empty,
                        OwnerName = string.Empty,
                        AnimalName = string.Empty,
                        Gender = string.Empty,
                        Birthday = NativeDateTime.Empty,
                        Age = -100000,
                        AgeType = AgeUnit.AGEUNIT_NONE,
                        ReferenceGropup = string.Empty,
                        SampleItemType = SampleItemType.SAMPLE_ITEM_TYPE_NONE,
                        DrawTime = NativeDateTime.Empty,
                        SendTime = NativeDateTime.Empty,
                        Sender = string.Empty,
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Reserve3 = string.Empty,
                        Reserve4 = string.Empty,
                    };
                }
            }

            /// <summary>
            /// Gets or sets 标识(如果标本ID为空，则为标本T00000，如果不为空，则T+标本ID序列)
            /// 如果条形码管，则为条形码号+标本类型标识.
            /// </summary>
            public string Identifier { get => GetString(this.identifier); set => identifier = GetBytes(value, 40); }

            /// <summary>
            /// Gets or sets 标本号
            /// 标本号由字母，数字和‘-’三种字符组成.
            /// </summary>
            public string SampleId { get => GetString(this.sampleId); set => sampleId = GetBytes(value, 128); }

            /// <summary>
            /// Gets or sets 检测模式.
            /// </summary>
            public string AnalyzeMode { get => GetString(this.analyzeMode); set => analyzeMode = GetBytes(value, MAX_ALARM_VECTOR_LENGTH); }

            /// <summary>
            /// Gets or sets 试管架号.
            /// </summary>
            public int RackNO { get => this.rackNO; set => this.rackNO = value; }

            /// <summary>
            /// Gets or sets 试管位置.
            /// </summary>
            public int TubeNO { get => this.tubeNO; set => this.tubeNO = value; }

            /// <summary>
            /// Gets or sets 登记时间.
            /// </summary>
            public NativeDateTime CreateTime { get => this.createTime; set => this.createTime = value; }

            /// <summary>
            /// Gets or sets 登记人.
            /// </summary>
            public string CreateUser { get => GetString(this.createUser); set => createUser = GetBytes(value, 128); }

            /// <summary>
            /// Gets or sets 样本模式 -1:SAMPLEMODE_INVALID 0-正常样本 1-急诊样本 2-校准 3-EQC 4-LEVEL 5-比对样本 6-复查样本化.
            /// </summary>
            public BloodMode BloodMode { get => this.bloodMode; set => this.bloodMode = value; }

            /// <summary>
            /// Gets or sets 试管状态.
            /// </summary>
            public TubeOrderState TubeOrderState { get => this.tubeOrderState; set => this.tubeOrderState = value; }

            /// <summary>
            /// Gets or sets 病人类型.
            /// </summary>
            public string PatientType { get => GetString(this.patientType); set => patientType = GetBytes(value, 128); }

            /// <summary>
            /// Gets or sets 病人种类.
            /// </summary>
            public string PatientSpecies { get => GetString(this.patientSpecies); set => patientSpecies = GetBytes(value, 128); }
        }
    }
}
