/*
 * Defines the sequential-layout value types that carry worksheet query replies, start-counting
 * events and quality control status across the native interop boundary of DataTransNativeMethods.
 * Each struct keeps its raw fields in the order and sizes of the native record and exposes them
 * through properties. Text fields are fixed-length byte buffers: setters fill them through
 * GetBytes with a length, and getters decode them through GetString. Every type offers an Empty
 * factory that assigns every property, so the buffers exist before marshalling instead of staying
 * null as in a default value. The QC status types nest, with EvtCommonQCControlStatus embedding a
 * fixed array of eight channel detail slots and each channel detail embedding six file detail
 * slots.
 */
namespace Quavito.Hematology.Libcommport {
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.InteropServices;

    using Quavito.Hematology.Utility;

    using CellPosition = Quavito.Hematology.Libcommport.CommportGenericNativeDefine.CommonTubePosition;

    public partial class DataTransNativeMethods : CommportGenericNativeDefine {

        #region WorksheetInfoEx
        /// <summary>
        /// Worksheet information extention data type, including the required fields of a sample order.
        /// </summary>
        public partial struct WorksheetInfoEx : IEquatable<WorksheetInfoEx> {

            #region Properties
            /// <summary>
            /// Ignore when it's equal to null.
            /// </summary>
            public string PatientSeriousNo {
                // The getter decodes the stored buffer through GetString on every access, and the
                // setter replaces the whole buffer through GetBytes with a length of 128. No
                // decoded string is cached, so reading this twice decodes twice.
                get { return GetString(this.patientSeriousNo); }
                set { this.patientSeriousNo = GetBytes(value, 128); }
            }

            /// <summary>
            /// Stored and read the same way as PatientSeriousNo, through a buffer built with a
            /// length of 128.
            /// </summary>
            public string OwnerName {
                get { return GetString(this.ownerName); }
                set { this.ownerName = GetBytes(value, 128); }
            }

            /// <summary>
            /// Ignore when it's equal to null.
            /// </summary>
            public string AnimalName {
                // Same 128-long buffer pattern as the other name fields; Equals compares the
                // decoded text, not the bytes.
                get { return GetString(this.animalName); }
                set { this.animalName = GetBytes(value, 128); }
            }

            /// <summary>
            /// Ignore when it's equal to null.
            /// </summary>
            public string Gender {
                // Kept as free text in a 128-long buffer, not as an enum, so any string the caller
                // sets is carried as is.
                get { return GetString(this.gender); }
                set { this.gender = GetBytes(value, 128); }
            }

            /// <summary>
            /// The birthday of sampling patient. It will not be used when the age type is equal to DefectValueAgeType.
            /// </summary>
            public NativeDateTime Birthday {
                // Held as a NativeDateTime value and passed through without conversion, unlike the
                // string properties; assigning it copies the value because it is a struct.
                get { return this.birthday; }
                set { this.birthday = value; }
            }

            /// <summary>
            /// The age of sampling patient. It will not be used when the age type is equal to DefectValueAgeType.
            /// </summary>
            public float Age {
                // Equals compares this float with ==, so two NaN ages count as different and
                // values that differ only in the last bit do not match.
                get { return this.age; }
                set { this.age = value; }
            }

            /// <summary>
            /// The age type: Year/Month/Day or DefectValueAgeType.
            /// </summary>
            public AgeUnit AgeType {
                get { return this.ageType; }
                set { this.ageType = value; }
            }

            /// <summary>
            /// Ignore when it's equal to null.
            /// </summary>
            public string ReferenceGropup {
                // Uses the same 128-long buffer as the names; the property name is used as it
                // stands by Equals and ToString, so a rename has to reach both.
                get { return GetString(this.referenceGropup); }
                set { this.referenceGropup = GetBytes(value, 128); }
            }

            /// <summary>
            /// The sample item type of current sample order.
            /// It will be used to match the corresponding reference group(By Testing Professional Committee).
            /// </summary>
            public SampleItemType SampleItemType {
                get { return this.sampleItemType; }
                set { this.sampleItemType = value; }
            }

            /// <summary>
            /// Ignore when it's equal to null.
            /// </summary>
            public NativeDateTime DrawTime {
                // DrawTime and SendTime are compared in Equals through the == operator of
                // NativeDateTime.
                get { return this.drawTime; }
                set { this.drawTime = value; }
            }

            /// <summary>
            /// Ignore when it's equal to null.
            /// </summary>
            public NativeDateTime SendTime {
                get { return this.sendTime; }
                set { this.sendTime = value; }
            }

            /// <summary>
            /// Ignore when it's equal to null.
            /// </summary>
            public string Sender {
                // Text stored in a buffer built with a length of 128.
                get { return GetString(this.sender); }
                set { this.sender = GetBytes(value, 128); }
            }

            /// <summary>
            /// Ignore when it's equal to null.
            /// </summary>
            public string Reserve1 {
                // The four reserved buffers take CRP_FLAG_COUNT as their GetBytes length instead
                // of 128; none of them takes part in Equals, though ToString prints all four.
                get { return GetString(this.reserve1); }
                set { this.reserve1 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Ignore when it's equal to null.
            /// </summary>
            public string Reserve2 {
                get { return GetString(this.reserve2); }
                set { this.reserve2 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Ignore when it's equal to null.
            /// </summary>
            public string Reserve3 {
                get { return GetString(this.reserve3); }
                set { this.reserve3 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Ignore when it's equal to null.
            /// </summary>
            public string Reserve4 {
                get { return GetString(this.reserve4); }
                set { this.reserve4 = GetBytes(value, CRP_FLAG_COUNT); }
            }
            #endregion

            #region Microsoft.Net
            /// <summary>
            /// Returns a value indicating whether the value of this instance is equal to the value of the specified Object instance.
            /// </summary>
            /// <param name="other">A Object to compare to this instance.</param>
            /// <returns>true if other has type WorksheetInfoEx and has the same value as this instance; otherwise, false.</returns>
            public bool Equals(WorksheetInfoEx other) {
                // Compares member by member and stops at the first mismatch. String properties are
                // read through GetString, so the decoded text is compared with ordinal string
                // equality rather than the raw byte arrays. Reserve1 to Reserve4 are left out, so
                // two worksheets that differ only in those buffers count as equal.
                return !ReferenceEquals(other, null) &&
                       this.Identifier == other.Identifier &&
                       this.SampleId == other.SampleId &&
                       this.AnalyzeMode == other.AnalyzeMode &&
                       this.RackNO == other.RackNO &&
                       this.TubeNO == other.TubeNO &&
                       this.CreateTime == other.CreateTime &&
                       this.CreateUser == other.CreateUser &&
                       this.BloodMode == other.BloodMode &&
                       this.TubeOrderState == other.TubeOrderState &&
                       this.PatientType == other.PatientType &&
                       this.PatientSeriousNo == other.PatientSeriousNo &&
                       this.OwnerName == other.OwnerName &&
                       this.AnimalName == other.AnimalName &&
                       this.Gender == other.Gender &&
                       this.Birthday == other.Birthday &&
                       this.Age == other.Age &&
                       this.AgeType == other.AgeType &&
                       this.ReferenceGropup == other.ReferenceGropup &&
                       this.SampleItemType == other.SampleItemType &&
                       this.DrawTime == other.DrawTime &&
                       this.SendTime == other.SendTime &&
                       this.Sender == other.Sender;
            }

            /// <summary>
            /// Formats with CurrentCulture, so Age and the date values can print differently under
            /// different regional settings; the text is not a stable format to parse back.
            /// </summary>
            public override string ToString() {
                return string.Format(CultureInfo.CurrentCulture, "WorksheetInfoEx(Identifier={0}, SampleId={1}, AnalyzeMode={2}, RackNO={3}, TubeNO={4}, CreateTime={5}, CreateUser={6}, BloodMode={7}, TubeOrderState={8}, PatientType={9}, PatientSeriousNo={10}, OwnerName={11}, AnimalName={12}, Gender={13}, Birthday={14}, Age={15}, AgeType={16}, ReferenceGropup={17}, SampleItemType={18}, DrawTime={19}, SendTime={20}, Sender={21}, Reserve1={22}, Reserve2={23}, Reserve3={24}, Reserve4={25})", new object[] { this.Identifier, this.SampleId, this.AnalyzeMode, this.RackNO, this.TubeNO, this.CreateTime, this.CreateUser, this.BloodMode, this.TubeOrderState, this.PatientType, this.PatientSeriousNo, this.OwnerName, this.AnimalName, this.Gender, this.Birthday, this.Age, this.AgeType, this.ReferenceGropup, this.SampleItemType, this.DrawTime, this.SendTime, this.Sender, this.Reserve1, this.Reserve2, this.Reserve3, this.Reserve4 });
            }
            #endregion
        }
        #endregion

        #region Common Query Worksheet
        /// <summary>
        /// This type will be send from the hme machine to request host to upload the sample order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct AckCommonQueryworksheet {
            /// <summary>
            /// A reference to Quavito.Hematology.Libcommport.CommonValue enum.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private CommonValue st;
            /// <summary>
            /// Marshalled as a four-byte integer per the I4 attribute above. Empty sets it to
            /// COMMONVALUE_FAIL, so a reply whose status is never assigned reports failure.
            /// </summary>
            public CommonValue St {
                get { return this.st; }
                set { this.st = value; }
            }

            /// <summary>
            /// Main barcode
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] sampleId;
            /// <summary>
            /// The marshalled buffer is 128 bytes and the setter passes the same 128 to GetBytes. A
            /// ByValArray field is marshalled at its declared SizeConst, so changing a size in this
            /// file means changing the length in the matching setter too.
            /// </summary>
            public string SampleId {
                get { return GetString(this.sampleId); }
                set { this.sampleId = GetBytes(value, 128); }
            }

            /// <summary>
            /// Reserve barcode
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.I1)]
            private byte[] serialno;
            /// <summary>
            /// A 64-byte buffer, the setter passing 64 to GetBytes to match.
            /// </summary>
            public string Serialno {
                get { return GetString(this.serialno); }
                set { this.serialno = GetBytes(value, 64); }
            }

            /// <summary>
            /// Anylyze mode.
            /// @see Values of ReportMode
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] analyzeMode;
            /// <summary>
            /// The buffer is declared with SizeConst 32 while the setter passes CRP_FLAG_COUNT, the
            /// same pairing every 32-byte text field in this file uses.
            /// </summary>
            public string AnalyzeMode {
                get { return GetString(this.analyzeMode); }
                set { this.analyzeMode = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// This field will be passed to the native layer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.I1)]
            private byte[] measureInfo;
            /// <summary>
            /// A 64-byte buffer, sized in step with the setter's length of 64.
            /// </summary>
            public string MeasureInfo {
                get { return GetString(this.measureInfo); }
                set { this.measureInfo = GetBytes(value, 64); }
            }

            /// <summary>
            /// The id of sample order record in dialer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] sampleOrderNo;
            /// <summary>
            /// A 128-byte buffer, the same size as SampleId.
            /// </summary>
            public string SampleOrderNo {
                get { return GetString(this.sampleOrderNo); }
                set { this.sampleOrderNo = GetBytes(value, 128); }
            }

            /// <summary>
            /// A reference to Quavito.Hematology.Libcommport.WorksheetInfo value type.
            /// </summary>
            private WorksheetInfo worksheetInfo;
            /// <summary>
            /// The nested struct is embedded inline in the native record, not referenced. Before it
            /// come 4 + 128 + 64 + 32 + 64 + 128 = 420 bytes of status and text buffers, plus any
            /// padding its alignment needs.
            /// </summary>
            public WorksheetInfo WorksheetInfo {
                get { return this.worksheetInfo; }
                set { this.worksheetInfo = value; }
            }

            /// <summary>
            /// This instance will be sent form the machine to host in pretreatment mode or cube mode.
            /// And the sheet info will not be used. This field could be CellPosition.Empty.
            /// </summary>
            private CellPosition position;
            /// <summary>
            /// Also embedded inline, right after WorksheetInfo; Empty sets it to
            /// CellPosition.Empty.
            /// </summary>
            public CellPosition Position {
                get { return this.position; }
                set { this.position = value; }
            }

            /// <summary>
            /// The four reserved buffers close the record and keep its native size fixed; Reserve1
            /// also holds the values that GetExtra1 and SetExtra1 read and write.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve1;
            public string Reserve1 {
                get { return GetString(this.reserve1); }
                set { this.reserve1 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve2;
            public string Reserve2 {
                get { return GetString(this.reserve2); }
                set { this.reserve2 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve3;
            public string Reserve3 {
                get { return GetString(this.reserve3); }
                set { this.reserve3 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve4;
            public string Reserve4 {
                get { return GetString(this.reserve4); }
                set { this.reserve4 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Returns a fresh value on each call, with St at COMMONVALUE_FAIL, every text buffer
            /// built from string.Empty, and the nested parts from WorksheetInfo.Empty and
            /// CellPosition.Empty. Starting from this instead of default matters because default
            /// leaves every byte array null.
            /// </summary>
            public static AckCommonQueryworksheet Empty {
                get {
                    return new AckCommonQueryworksheet {
                        St = CommonValue.COMMONVALUE_FAIL,
                        SampleId = string.Empty,
                        Serialno = string.Empty,
                        AnalyzeMode = string.Empty,
                        MeasureInfo = string.Empty,
                        SampleOrderNo = string.Empty,
                        WorksheetInfo = WorksheetInfo.Empty,
                        Position = CellPosition.Empty,
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Reserve3 = string.Empty,
                        Reserve4 = string.Empty
                    };
                }
            }

            /// <summary>
            /// Splits the current text of Reserve1 with SplitQueryWorkSheetExtra. It reads through
            /// the property, so it sees whatever SetExtra1 or a direct Reserve1 assignment last
            /// stored.
            /// </summary>
            public string[] GetExtra1() {
                return SplitQueryWorkSheetExtra(this.Reserve1);
            }

            /// <summary>
            /// Joins the given values with JoinQueryWorkSheetExtra and overwrites Reserve1 as a
            /// whole, so earlier extras are replaced, not appended. Because this is a struct,
            /// calling it on a copy, such as a value just read from a property, leaves the original
            /// unchanged.
            /// </summary>
            public void SetExtra1(params string[] extra1) {
                this.Reserve1 = JoinQueryWorkSheetExtra(extra1);
            }

            /// <summary>
            /// Prints decoded strings, and lets string.Format call ToString on the nested
            /// WorksheetInfo and Position.
            /// </summary>
            public override string ToString() {
                return string.Format(CultureInfo.CurrentCulture, "AckCommonQueryworksheet(St={0}, SampleId={1}, Serialno={2}, AnalyzeMode={3}, MeasureInfo={4}, SampleOrderNo={5}, WorksheetInfo={6}, Position={7}, Reserve1={8}, Reserve2={9}, Reserve3={10}, Reserve4={11})", new object[] { this.St, this.SampleId, this.Serialno, this.AnalyzeMode, this.MeasureInfo, this.SampleOrderNo, this.WorksheetInfo, this.Position, this.Reserve1, this.Reserve2, this.Reserve3, this.Reserve4 });
            }
        }

        /// <summary>
        /// This type will be send from the hme machine to request host to upload the multi sample order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct AckCommonQueryworksheetMulti {
            /// <summary>
            /// A reference to Quavito.Hematology.Libcommport.CommonValue enum.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private CommonValue st;
            /// <summary>
            /// Empty sets this to COMMONVALUE_FAIL, as AckCommonQueryworksheet does.
            /// </summary>
            public CommonValue St {
                get { return this.st; }
                set { this.st = value; }
            }

            /// <summary>
            /// A reference to Quavito.Hematology.Libcommport.WorksheetInfoEx value type.
            /// </summary>
            private WorksheetInfoEx worksheetInfo;
            /// <summary>
            /// The payload is a WorksheetInfoEx embedded inline, carrying the patient, animal and
            /// timing fields. This record has no barcode, position or reserved buffers of its own,
            /// only the status and this struct.
            /// </summary>
            public WorksheetInfoEx WorksheetInfo {
                get { return this.worksheetInfo; }
                set { this.worksheetInfo = value; }
            }

            /// <summary>
            /// Built from WorksheetInfoEx.Empty so that the nested buffers are created as well, not
            /// just the status.
            /// </summary>
            public static AckCommonQueryworksheetMulti Empty {
                get {
                    return new AckCommonQueryworksheetMulti {
                        St = CommonValue.COMMONVALUE_FAIL,
                        WorksheetInfo = WorksheetInfoEx.Empty
                    };
                }
            }

            public override string ToString() {
                return string.Format(CultureInfo.CurrentCulture, "AckCommonQueryworksheet(St={0}, WorksheetInfo={1})", new object[] { this.St, this.WorksheetInfo });
            }
        }
        #endregion

        #region Common Start Counting
        /// <summary>
        /// Indicates the result of sample ready of the machine.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct EvtCommonStartcounting {
            /// <summary>
            /// A reference to Quavito.Hematology.Libcommport.CommonValue enum.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private CommonValue st;
            /// <summary>
            /// Unlike the two query replies, Empty starts this at COMMONVALUE_NO rather than
            /// COMMONVALUE_FAIL.
            /// </summary>
            public CommonValue St {
                get { return this.st; }
                set { this.st = value; }
            }

            /// <summary>
            /// Main barcode
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            private byte[] sampleId;
            /// <summary>
            /// The barcode, serial and mode buffers repeat the opening layout of
            /// AckCommonQueryworksheet, but this record has no measure info, order number or
            /// worksheet.
            /// </summary>
            public string SampleId {
                get { return GetString(this.sampleId); }
                set { this.sampleId = GetBytes(value, 128); }
            }

            /// <summary>
            /// Reserve barcode
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.I1)]
            private byte[] serialno;
            public string Serialno {
                get { return GetString(this.serialno); }
                set { this.serialno = GetBytes(value, 64); }
            }

            /// <summary>
            /// Anylyze mode.
            /// @see Values of ReportMode
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] analyzeMode;
            public string AnalyzeMode {
                get { return GetString(this.analyzeMode); }
                set { this.analyzeMode = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Follows analyzeMode directly in the sequential layout, at 4 + 128 + 64 + 32 = 228
            /// bytes plus any padding CellPosition needs.
            /// </summary>
            private CellPosition position;
            public CellPosition Position {
                get { return this.position; }
                set { this.position = value; }
            }

            /// <summary>
            /// The reserved buffers are 32 bytes each and sit at the end, so any field added before
            /// them moves their offsets.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve1;
            public string Reserve1 {
                get { return GetString(this.reserve1); }
                set { this.reserve1 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve2;
            public string Reserve2 {
                get { return GetString(this.reserve2); }
                set { this.reserve2 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve3;
            public string Reserve3 {
                get { return GetString(this.reserve3); }
                set { this.reserve3 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            private byte[] reserve4;
            public string Reserve4 {
                get { return GetString(this.reserve4); }
                set { this.reserve4 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Sets every property, including Position, so the three text buffers and the four
            /// reserved buffers are allocated before the event is marshalled.
            /// </summary>
            public static EvtCommonStartcounting Empty {
                get {
                    return new EvtCommonStartcounting {
                        St = CommonValue.COMMONVALUE_NO, 
                        SampleId = string.Empty,
                        Serialno = string.Empty,
                        AnalyzeMode = string.Empty, 
                        Position = CellPosition.Empty, 
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Reserve3 = string.Empty,
                        Reserve4 = string.Empty
                    };
                }
            }

            /// <summary>
            /// Prints the status, the decoded text fields, the position and all four reserved
            /// buffers.
            /// </summary>
            public override string ToString() {
                return string.Format(CultureInfo.CurrentCulture, "EvtCommonStartcounting(St={0}, SampleId={1}, Serialno={2}, AnalyzeMode={3}, Position={4}, Reserve1={5}, Reserve2={6}, Reserve3={7}, Reserve4={8})", new object[] { this.St, this.SampleId, this.Serialno, this.AnalyzeMode, this.Position, this.Reserve1, this.Reserve2, this.Reserve3, this.Reserve4 });
            }
        }
        #endregion
        #region Common QC

        /// <summary>
        /// This instance describes the quality control params that will be verified.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct CommonQcrInfo {

            /// <summary>
            /// An reference to QcType enumeration.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private QcType type;
            /// <summary>
            /// Marshalled as a four-byte integer; Empty picks QCTYPE_LJ as its default.
            /// </summary>
            public QcType Type {
                get { return this.type; }
                set { this.type = value; }
            }

            /// <summary>
            /// The file ID of the quality control document.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int fileNo;
            /// <summary>
            /// Plain four-byte integer, zero in Empty.
            /// </summary>
            public int FileNo {
                get { return this.fileNo; }
                set { this.fileNo = value; }
            }

            /// <summary>
            /// An reference to QcLevel enumeration.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private QcLevel level;
            /// <summary>
            /// Empty sets QCLEVEL_HIGH, so this field alone cannot tell an untouched Empty record
            /// from a high-level one.
            /// </summary>
            public QcLevel Level {
                get { return this.level; }
                set { this.level = value; }
            }

            /// <summary>
            /// Inner id.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private int innerId;
            public int InnerId {
                get { return this.innerId; }
                set { this.innerId = value; }
            }

            /// <summary>
            /// Serial no of measurement.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            private byte[] serialno;
            /// <summary>
            /// This attribute has no ArraySubType, unlike the sample buffers above; byte elements
            /// still marshal as one byte each, so the native buffer stays 64 bytes.
            /// </summary>
            public string Serialno {
                get { return GetString(this.serialno); }
                set { this.serialno = GetBytes(value, 64); }
            }

            /// <summary>
            /// The QC sample lot No.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] lotNo;
            /// <summary>
            /// A 32-byte buffer filled through GetBytes with CRP_FLAG_COUNT.
            /// </summary>
            public string LotNo {
                get { return GetString(this.lotNo); }
                set { this.lotNo = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Operate name.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] tester;
            public string Tester {
                get { return GetString(this.tester); }
                set { this.tester = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// QC test datetime.
            /// </summary>
            private NativeDateTime testDateTime;
            /// <summary>
            /// Four four-byte fields and three buffers come first, so testDateTime starts at 16 +
            /// 64 + 32 + 32 = 144 bytes plus any padding NativeDateTime needs.
            /// </summary>
            public NativeDateTime TestDateTime {
                get { return this.testDateTime; }
                set { this.testDateTime = value; }
            }

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve1;
            public string Reserve1 {
                get { return GetString(this.reserve1); }
                set { this.reserve1 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Sits between reserve1 and reserve2 in the sequential layout, so moving it would
            /// shift every later offset; Empty sets ChannelType_None.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private IVDQcChannelType ivdQCChannelType;
            public IVDQcChannelType QcChannelType {
                get { return this.ivdQCChannelType; }
                set { this.ivdQCChannelType = value; }
            }

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve2;
            public string Reserve2 {
                get { return GetString(this.reserve2); }
                set { this.reserve2 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve3;
            public string Reserve3 {
                get { return GetString(this.reserve3); }
                set { this.reserve3 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve4;
            public string Reserve4 {
                get { return GetString(this.reserve4); }
                set { this.reserve4 = GetBytes(value, CRP_FLAG_COUNT); }
            }
            
            /// <summary>
            /// Assigns every property, including QcChannelType and the four reserved buffers, so no
            /// buffer is null when the record is marshalled.
            /// </summary>
            public static CommonQcrInfo Empty {
                get {
                    return new CommonQcrInfo {
                        Type = QcType.QCTYPE_LJ,
                        FileNo = 0,
                        Level = QcLevel.QCLEVEL_HIGH,
                        InnerId = 0,
                        Serialno = string.Empty,
                        LotNo = string.Empty,
                        Tester = string.Empty,
                        TestDateTime = NativeDateTime.Empty,
                        QcChannelType = IVDQcChannelType.ChannelType_None,
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Reserve3 = string.Empty,
                        Reserve4 = string.Empty
                    };
                }
            }

            /// <summary>
            /// Omits QcChannelType and the reserved buffers, so two records that differ only there
            /// print the same text.
            /// </summary>
            public override string ToString() {
                 return string.Format(CultureInfo.CurrentCulture, "CommonQcrInfo(Type={0}, FileNo={1}, Level={2}, InnerId={3}, Serialno={4}, LotNo={5}, Tester={6}, TestDateTime={7})", new object[] { this.Type, this.FileNo, this.Level, this.InnerId, this.Serialno, this.LotNo, this.Tester, this.TestDateTime });
                }
            }


        /// <summary>
        /// Reports quality control status for one measurement serial: an overall action, a count,
        /// then a fixed block of eight channel detail slots, each holding six file detail slots.
        /// The whole tree is marshalled inline as one native record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]

        public struct EvtCommonQCControlStatus {

            /// <summary>
            /// A 64-byte buffer; the setter passes 64 to GetBytes to match.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            private byte[] serialno;
            public string Serialno {
                get { return GetString(this.serialno); }
                set { this.serialno = GetBytes(value, 64); }
            }

            /// <summary>
            /// The record-wide action; each channel detail also carries its own action and status.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private OutOfControlAction outOfControlAction;
            public OutOfControlAction OutOfControlAction {
                get { return this.outOfControlAction; }
                set { this.outOfControlAction = value; }
            }

            /// <summary>
            /// A separate Int32, not derived from IVDChannelDetails. Nothing in this struct
            /// computes or checks it, so code that fills the details sets the count as well; Empty
            /// sets zero.
            /// </summary>
            private Int32 ivdChannelDetailsValidCount;
            public int IvdChannelDetailsValidCount {
                get { return this.ivdChannelDetailsValidCount; }
                set { this.ivdChannelDetailsValidCount = value; }
            }

            /// <summary>
            /// Marshalled as exactly eight embedded channel detail records. Each holds four
            /// four-byte fields, six file details and four 32-byte buffers, so this block takes
            /// eight times that size.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            private CommonQCControlStatusIvdChannelDetail[] ivdChannelDetails;
            public CommonQCControlStatusIvdChannelDetail[] IVDChannelDetails {
                get { return this.ivdChannelDetails; }
                // The setter passes the value through InteropHelper.GetFixedLengthBuffer with 8,
                // matching SizeConst. The getter returns the stored array itself, and copying the
                // struct copies only the array reference, so copies share the same elements.
                set { this.ivdChannelDetails = InteropHelper.GetFixedLengthBuffer<CommonQCControlStatusIvdChannelDetail>(value, 8); }
            }

            /// <summary>
            /// Reserved 32-byte buffers, placed after the channel block in the sequential layout.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve1;
            public string Reserve1 {
                get { return GetString(this.reserve1); }
                set { this.reserve1 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve2;
            public string Reserve2 {
                get { return GetString(this.reserve2); }
                set { this.reserve2 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve3;
            public string Reserve3 {
                get { return GetString(this.reserve3); }
                set { this.reserve3 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve4;
            public string Reserve4 {
                get { return GetString(this.reserve4); }
                set { this.reserve4 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Passes a zero-length array through the IVDChannelDetails setter, so the stored array
            /// is whatever GetFixedLengthBuffer returns for empty input with length 8.
            /// </summary>
            public static EvtCommonQCControlStatus Empty {
                get {
                    return new EvtCommonQCControlStatus {
                        Serialno = string.Empty,
                        OutOfControlAction = OutOfControlAction.OutOfControlAction_None,
                        IvdChannelDetailsValidCount = 0,
                        IVDChannelDetails = new CommonQCControlStatusIvdChannelDetail[0],                                                                                                                          
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Reserve3 = string.Empty,
                        Reserve4 = string.Empty
                    };
                }
            }
            /// <summary>
            /// Shows only Serialno and OutOfControlAction; the count, channel details and reserved
            /// buffers are not printed.
            /// </summary>
            public override string ToString() {
                return string.Format(CultureInfo.CurrentCulture, "EvtCommonQCControlStatus(Serialno={0}, OutOfControlAction={1},)", new object[] { this.Serialno, this.OutOfControlAction });
            }
        }

        /// <summary>
        /// One channel slot inside EvtCommonQCControlStatus: channel type, action, status, a count
        /// and six embedded file detail slots, followed by four reserved buffers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct CommonQCControlStatusIvdChannelDetail {
            /// <summary>
            /// An reference to QcType enumeration.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            private IVDQcChannelType ivdQCChannelType;
            /// <summary>
            /// The property shares its name with its enum type; C# still resolves
            /// IVDQcChannelType.ChannelType_None in Empty to the enum member.
            /// </summary>
            public IVDQcChannelType IVDQcChannelType {
                get { return this.ivdQCChannelType; }
                set { this.ivdQCChannelType = value; }
            }

            [MarshalAs(UnmanagedType.I4)]
            private OutOfControlAction outOfControlAction;
            /// <summary>
            /// Marshalled as a four-byte integer, like the action at the top level.
            /// </summary>
            public OutOfControlAction OutOfControlAction {
                get { return this.outOfControlAction; }
                set { this.outOfControlAction = value; }
            }

            [MarshalAs(UnmanagedType.I4)]
            private OutOfControlStatus outOfControlStatus;
            public OutOfControlStatus OutOfControlStatus {
                get { return this.outOfControlStatus; }
                set { this.outOfControlStatus = value; }
            }

            /// <summary>
            /// Like IvdChannelDetailsValidCount one level up, stored apart from FileDetails with
            /// nothing here keeping the two in step; Empty sets zero.
            /// </summary>
            private Int32 fileDetailsValidCount;
            public int FileDetailsValidCount {
                get { return this.fileDetailsValidCount; }
                set { this.fileDetailsValidCount = value; }
            }

            /// <summary>
            /// Exactly six embedded CommonQCControlStatusFileDetail records, matching the 6 that
            /// the setter passes to GetFixedLengthBuffer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            private CommonQCControlStatusFileDetail[] fileDetails;
            public CommonQCControlStatusFileDetail[] FileDetails {
                get { return this.fileDetails; }
                // The getter hands out the stored array, so editing its elements changes this slot
                // and every copy sharing the same reference.
                set { this.fileDetails = InteropHelper.GetFixedLengthBuffer<CommonQCControlStatusFileDetail>(value, 6); }
            }


            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve1;
            public string Reserve1 {
                get { return GetString(this.reserve1); }
                set { this.reserve1 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve2;
            public string Reserve2 {
                get { return GetString(this.reserve2); }
                set { this.reserve2 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve3;
            public string Reserve3 {
                get { return GetString(this.reserve3); }
                set { this.reserve3 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            private byte[] reserve4;
            public string Reserve4 {
                get { return GetString(this.reserve4); }
                set { this.reserve4 = GetBytes(value, CRP_FLAG_COUNT); }
            }

            /// <summary>
            /// Sets all three enums to their None members, the count to zero, and passes a
            /// zero-length array through the FileDetails setter.
            /// </summary>
            public static CommonQCControlStatusIvdChannelDetail Empty {
                get {
                    return new CommonQCControlStatusIvdChannelDetail {
                        IVDQcChannelType = IVDQcChannelType.ChannelType_None,
                        OutOfControlAction = OutOfControlAction.OutOfControlAction_None,
                        OutOfControlStatus = OutOfControlStatus.OutOfControlStatus_None,
                        FileDetailsValidCount = 0,
                        FileDetails = new CommonQCControlStatusFileDetail[0],
                        Reserve1 = string.Empty,
                        Reserve2 = string.Empty,
                        Reserve3 = string.Empty,
                        Reserve4 = string.Empty
                    };
                }
            }

            /// <summary>
            /// Prints only the channel type and status; the action, count, file details and
            /// reserved buffers are left out.
            /// </summary>
            public override string ToString() {
                return string.Format(CultureInfo.CurrentCulture, "CommonQCControlStatusIvdChannelDetail(IVDQcChannelType={0}, OutOfControlStatus={1})", new object[] { this.IVDQcChannelType, this.OutOfControlStatus });
            }
        }
        #endregion
    }
}
