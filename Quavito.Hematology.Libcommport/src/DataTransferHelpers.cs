/*
 * Carries sample, worksheet and result data between the communication layer and whoever handles
 * its events. Request classes hold a sample's identity (sample id, tube serial number, tube
 * position, worksheet record) and compare by value. EventArgs classes wrap those requests or
 * native result structures, and most of them can only be built inside this assembly through
 * internal constructors. A handler reads the arguments and can write back through settable
 * members: SerialnoValid, ParseFlag, IsOk and Results, and the two response classes. Nothing is
 * static or shared between instances; each object holds only the values or references it was
 * given.
 */
using System;
using System.Globalization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Libcommport
{
    #region DataCenter事件参数
    /// <summary>
    /// Immutable query request: no member has a setter, so every value is fixed by the constructor.
    /// Extra1 is the exception in practice, because it hands out the stored array itself.
    /// </summary>
    public class DataCenterHandleQueryWorkSheetRequest : IEquatable<DataCenterHandleQueryWorkSheetRequest>
    {
        #region 字段、属性
        /// <summary>
        /// Every initializer in this group is overwritten, because the constructor assigns all
        /// eight fields.
        /// </summary>
        private bool isCommon = false;
        private bool isAsync = false;

        private string sampleId = string.Empty;
        
        private string serialNo = string.Empty;
        
        private CommportGenericNativeDefine.TubePosition position =
            CommportGenericNativeDefine.TubePosition.Empty;

        private CommportGenericNativeDefine.SampleItemType sampleItemType = CommportGenericNativeDefine.SampleItemType.SAMPLE_ITEM_TYPE_NONE;
        
        /// <summary>
        /// Besides being exposed as Extra1, this array decides ByTubePosition and takes part in
        /// Equals and ToString.
        /// </summary>
        private string[] extra1 = new string[0];

        private string extra2 = string.Empty;

        /// <summary>
        /// Rejects a null sample id, serial number or extra1 array with ArgumentNullException
        /// naming that parameter; no other argument is checked. srcExtra2 may be omitted and is
        /// then an empty string.
        /// </summary>
        public DataCenterHandleQueryWorkSheetRequest(bool srcIsCommon, bool srcIsAsync, string srcSampleId, string srcSerialNo, CommportGenericNativeDefine.TubePosition srcPosition,
            CommportGenericNativeDefine.SampleItemType srcSampleItemType,
            string[] srcExtra1,string srcExtra2 = "")
        {
            // These checks guarantee that sampleId, serialNo and extra1 are non-null for the
            // object's whole life. GetHashCode, Equals and ToString rely on that.
            if (srcSampleId == null)
            {
                throw new ArgumentNullException("srcSampleId");
            }
            if (srcSerialNo == null)
            {
                throw new ArgumentNullException("srcSerialNo");
            }
            if (srcExtra1 == null)
            {
                throw new ArgumentNullException("srcExtra1");
            }
            
            this.isCommon = srcIsCommon;
            this.isAsync = srcIsAsync;
            this.sampleId = srcSampleId;
            this.serialNo = srcSerialNo;
            this.position = srcPosition;
            this.sampleItemType = srcSampleItemType;
            // The caller's array is stored by reference, not copied. Changing its elements later
            // shows through Extra1, ByTubePosition, Equals and ToString.
            this.extra1 = srcExtra1;
            this.extra2 = srcExtra2;
        }

        /// <summary>
        /// 是否是CBC+DIFF(CBC+DIFF+CRP)命令
        /// </summary>
        public bool IsCommon
        {
            get
            {
                return this.isCommon;
            }
        }

        /// <summary>
        /// 是否异步应答
        /// </summary>
        public bool IsAsync
        {
            get
            {
                return this.isAsync;
            }
        }

        /// <summary>
        /// 样本号
        /// </summary>
        public string SampleId
        {
            get
            {
                return this.sampleId;
            }
        }

        /// <summary>
        /// 管条码
        /// </summary>
        public string SerialNo
        {
            get
            {
                return this.serialNo;
            }
        }
        /// <summary>
        /// 管位置
        /// </summary>
        public CommportGenericNativeDefine.TubePosition Position
        {
            get
            {
                return this.position;
            }
        }
        
        /// <summary>
        /// 样本类型
        /// </summary>
        public CommportGenericNativeDefine.SampleItemType SampleItemType
        {
            get
            {
                return this.sampleItemType;
            }
        }

        /// <summary>
        /// Returns the stored array itself, so writing to its elements changes this request.
        /// </summary>
        public string[] Extra1
        {
            get
            {
                return this.extra1;
            }
        }

        public string Extra2
        {
            get
            {
                return extra2;
            }
        }

        /// <summary>
        /// Nothing is cached: each read passes the current extra1 array to
        /// DataTransNativeMethods.IsQueryWorkSheetByTubePosition again.
        /// </summary>
        public bool ByTubePosition
        {
            get
            {
                return DataTransNativeMethods.IsQueryWorkSheetByTubePosition(this.extra1);
            }
        }
        #endregion

        /// <summary>
        /// Both operators go through Utility.ObjectHelper.Equals, and != is exactly its negation,
        /// so the two operators can never disagree.
        /// </summary>
        public static bool operator ==(DataCenterHandleQueryWorkSheetRequest obj1, DataCenterHandleQueryWorkSheetRequest obj2)
        {
            return Utility.ObjectHelper.Equals(obj1, obj2);
        }
        public static bool operator !=(DataCenterHandleQueryWorkSheetRequest obj1, DataCenterHandleQueryWorkSheetRequest obj2)
        {
            return !(Utility.ObjectHelper.Equals(obj1, obj2));
        }

        #region IEquatable 成员
        /// <summary>
        /// A null argument gives false. Equality needs matching isCommon, isAsync, sample id,
        /// serial number and position, plus extra1 judged by
        /// CollectionAdditory.UniqueCollectionEquals. sampleItemType and extra2 are not compared,
        /// so two requests differing only in those are equal.
        /// </summary>
        public bool Equals(DataCenterHandleQueryWorkSheetRequest other)
        {
            return !ReferenceEquals(other, null) &&
                (
                    (this.isCommon == other.isCommon) &&
                    (this.isAsync == other.isAsync) &&
                    (this.sampleId == other.sampleId) &&
                    (this.serialNo == other.serialNo) &&
                    (this.position == other.position) &&
                    (CollectionAdditory.UniqueCollectionEquals(extra1, other.extra1))
                );
        }
        /// <summary>
        /// The as-cast turns an object of any other type into null, which the typed Equals answers
        /// with false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as DataCenterHandleQueryWorkSheetRequest);
        }

        /// <summary>
        /// Hashes only the sample id, which the constructor guarantees is non-null. This stays
        /// consistent with Equals, because equal requests always share a sample id.
        /// </summary>
        public override int GetHashCode()
        {
            return this.sampleId.GetHashCode();
        }
        #endregion

        /// <summary>
        /// Joins extra1 with "+": for example {"A", "B"} prints as extra1=A+B, and an empty array
        /// prints as extra1=. Values are formatted with the current culture.
        /// </summary>
        public override string ToString()
        {
            string strExtra1 = string.Join("+", extra1);
            return string.Format(CultureInfo.CurrentCulture,
                "DataCenterHandleQueryWorkSheetRequest(isCommon={0}, isAync={1}, sampleId={2}, serialNo={3}, position={4}, extra1={5}, extra2={6})",
                this.isCommon,
                this.isAsync,
                this.sampleId,
                this.serialNo,
                this.position,
                strExtra1,
                this.extra2);
        }
    }

    /// <summary>
    /// Event wrapper for one worksheet query request. It has no setters, so a handler can read the
    /// request but not replace it.
    /// </summary>
    public class DataCenterHandleQueryWorkSheetEventArgs : EventArgs
    {
        private DataCenterHandleQueryWorkSheetRequest request;

        /// <summary>
        /// Internal, so only this assembly can create these arguments. A null request is refused up
        /// front, so Request is never null.
        /// </summary>
        internal DataCenterHandleQueryWorkSheetEventArgs(DataCenterHandleQueryWorkSheetRequest srcRequest)
        {
            if(srcRequest == null)
            {
                throw new ArgumentNullException("srcRequest");
            }
            this.request = srcRequest;
        }

        /// <summary>
        /// 接收到的查询工作单指令
        /// </summary>
        public DataCenterHandleQueryWorkSheetRequest Request
        {
            get
            {
                return this.request;
            }
        }
    }

    /// <summary>
    /// 查询工作单事件处理返回值
    /// </summary>
    public class DataCenterHandleWorkSheetResponse
    {
        #region 字段、属性
        /// <summary>
        /// Response to a single worksheet query. Unlike the request, every member is settable and
        /// none is validated, so the values are whatever the handler last assigned.
        /// </summary>
        private string sampleId = string.Empty;
        public string SampleId
        {
            get { return this.sampleId; }
            set { this.sampleId = value; }
        }
        
        private string serialNo = string.Empty;
        public string SerialNo
        {
            get { return this.serialNo; }
            set { this.serialNo = value; }
        }
        
        /// <summary>
        /// Status starts as COMMONVALUE_FAIL. A handler that never sets St leaves the response
        /// reporting failure.
        /// </summary>
        private CommportGenericNativeDefine.CommonValue st = CommportGenericNativeDefine.CommonValue.COMMONVALUE_FAIL;
        public CommportGenericNativeDefine.CommonValue St
        {
            get { return this.st; }
            set { this.st = value; }
        }

        private string analyzeMode = string.Empty;
        public string AnalyzeMode
        {
            get { return this.analyzeMode; }
            set { this.analyzeMode = value; }
        }

        private bool needDilute = false;
        public bool NeedDilute
        {
            get { return this.needDilute; }
            set { this.needDilute = value; }
        }

        private bool multiQuantity = false;
        public bool MultiQuantity
        {
            get { return this.multiQuantity; }
            set { this.multiQuantity = value; }
        }

        /// <summary>
        /// Starts as TubePosition.Empty. This is the one field that ToString leaves out.
        /// </summary>
        private CommportGenericNativeDefine.TubePosition tubePosition = CommportGenericNativeDefine.TubePosition.Empty;
        public CommportGenericNativeDefine.TubePosition TubePosition
        {
            get { return this.tubePosition; }
            set { this.tubePosition = value; }
        }

        /// <summary>
        /// Starts as PatientInfo.Empty until a handler assigns patient details.
        /// </summary>
        private DataTransNativeMethods.PatientInfo patientInfo = DataTransNativeMethods.PatientInfo.Empty;
        public DataTransNativeMethods.PatientInfo PatientInfo
        {
            get { return this.patientInfo; }
            set { this.patientInfo = value; }
        }

        private string sampleOrderNo = string.Empty;
        public string SampleOrderNo
        {
            get { return this.sampleOrderNo; }
            set { this.sampleOrderNo = value; }
        }

        /// <summary>
        /// Starts as an empty array, so ToString prints an empty queryExtra1 until a value is
        /// assigned.
        /// </summary>
        private string[] queryExtra1 = new string[0];
        public string[] QueryExtra1
        {
            get { return this.queryExtra1; }
            set { this.queryExtra1 = value; }
        }

        private string sampleEmergencyState = "";
        public string SampleEmergencyState
        {
            get { return this.sampleEmergencyState; }
            set { this.sampleEmergencyState = value; }
        }

        private string innerID = string.Empty;
        public string InnerID
        {
            get { return this.innerID; }
            set { this.innerID = value; }
        }

        private string identify = string.Empty;
        public string Identify
        {
            get { return this.identify; }
            set { this.identify = value; }
        }

        #endregion

        /// <summary>
        /// Prints every field except tubePosition, with queryExtra1 joined by "+". For example,
        /// {"1", "2"} appears as queryExtra1=1+2.
        /// </summary>
        public override string ToString()
        {
            string queryExtra1String = string.Join("+", queryExtra1);
            return string.Format(CultureInfo.CurrentCulture,
                "DataCenterHandleWorkSheetResponse(sampleId={0}, serialNo={1}, st={2}, analyzeMode={3}, needDilute={4}, multiQuantity={5}, patientInfo={6}, sampleOrderNo={7}, queryExtra1={8}, sampleEmergencyState={9}, innerID={10}, identify={11})",
                this.sampleId,
                this.serialNo,
                this.st,
                this.analyzeMode,
                this.needDilute,
                this.multiQuantity,
                this.patientInfo,
                this.sampleOrderNo,
                queryExtra1String,
                this.sampleEmergencyState,
                this.innerID,
                this.identify);
        }
    }

    /// <summary>
    /// Request for a query whose conditions come in a worksheet record rather than separate fields.
    /// Only the serial number and that record are set, by the constructor.
    /// </summary>
    public class DataCenterHandleQueryWorkSheetMultiRequest : IEquatable<DataCenterHandleQueryWorkSheetMultiRequest>
    {
        #region 字段、属性
        private string serialNo = string.Empty;
        
        /// <summary>
        /// Assigned once by the constructor and only read afterwards; its own Equals and SampleId
        /// drive equality and hashing below.
        /// </summary>
        private DataTransNativeMethods.WorksheetInfoEx worksheetCondition;
        
        private string[] queryExtra1 = new string[0];
        
        private string[] queryExtra2 = new string[0];
        
        private string[] queryExtra3 = new string[0];
        
        private string[] queryExtra4 = new string[0];

        /// <summary>
        /// Only the serial number is checked for null; the worksheet record is stored as given.
        /// </summary>
        public DataCenterHandleQueryWorkSheetMultiRequest(string srcSerialNo, DataTransNativeMethods.WorksheetInfoEx worksheetCondition)
        {
            if (srcSerialNo == null)
            {
                throw new ArgumentNullException("srcSerialNo");
            }

            this.serialNo = srcSerialNo;
            this.worksheetCondition = worksheetCondition;
        }


        public string SerialNo
        {
            get
            {
                return this.serialNo;
            }
        }
        
        public DataTransNativeMethods.WorksheetInfoEx WorksheetCondition
        {
            get
            {
                return this.worksheetCondition;
            }
        }

        #endregion

        #region IEquatable 成员
        /// <summary>
        /// Both operators delegate to Utility.ObjectHelper.Equals, with != negating the same call.
        /// </summary>
        public static bool operator ==(DataCenterHandleQueryWorkSheetMultiRequest obj1, DataCenterHandleQueryWorkSheetMultiRequest obj2)
        {
            return Utility.ObjectHelper.Equals(obj1, obj2);
        }
        public static bool operator !=(DataCenterHandleQueryWorkSheetMultiRequest obj1, DataCenterHandleQueryWorkSheetMultiRequest obj2)
        {
            return !(Utility.ObjectHelper.Equals(obj1, obj2));
        }

        #region IEquatable 成员
        /// <summary>
        /// Two requests are equal when their serial numbers match and their worksheet records are
        /// equal by the record's own Equals. A null argument gives false.
        /// </summary>
        public bool Equals(DataCenterHandleQueryWorkSheetMultiRequest other)
        {
            return !ReferenceEquals(other, null) &&
                (
                    (this.serialNo == other.serialNo) &&
                    (this.worksheetCondition.Equals(other.worksheetCondition))
                );
        }
        public override bool Equals(object obj)
        {
            return this.Equals(obj as DataCenterHandleQueryWorkSheetMultiRequest);
        }

        /// <summary>
        /// The hash comes from the worksheet record's SampleId alone, not from the serial number
        /// that Equals also compares.
        /// </summary>
        public override int GetHashCode()
        {
            return this.worksheetCondition.SampleId.GetHashCode();
        }
        #endregion
        #endregion

        /// <summary>
        /// The worksheet record is printed through its own ToString in the second slot, which has
        /// no name= label in front of it.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture,
                "DataCenterHandleQueryWorkSheetMultiRequest(serialNo={0}, {1}, extra1={2}, extra2={3}, extra3={4}, extra4={5})",
                this.serialNo,
                this.WorksheetCondition,
                this.queryExtra1,
                this.queryExtra2,
                this.queryExtra3,
                this.queryExtra4);
        }
    }

    /// <summary>
    /// Event wrapper for the worksheet-record query. Its internal constructor refuses null, so
    /// handlers always get a request.
    /// </summary>
    public class DataCenterHandleQueryWorkSheetMultiEventArgs : EventArgs
    {
        private DataCenterHandleQueryWorkSheetMultiRequest request;

        internal DataCenterHandleQueryWorkSheetMultiEventArgs(DataCenterHandleQueryWorkSheetMultiRequest srcRequest)
        {
            if(srcRequest == null)
            {
                throw new ArgumentNullException("srcRequest");
            }
            this.request = srcRequest;
        }

        /// <summary>
        /// 接收到的查询工作单指令
        /// </summary>
        public DataCenterHandleQueryWorkSheetMultiRequest Request
        {
            get
            {
                return this.request;
            }
        }
    }

    /// <summary>
    /// 查询工作单事件处理返回值
    /// </summary>
    public class DataCenterHandleWorkSheetMultiResponse
    {
        #region 字段、属性
        /// <summary>
        /// Holds the whole acknowledgement as one native structure, starting from its Empty value
        /// until a handler assigns it.
        /// </summary>
        private DataTransNativeMethods.AckCommonQueryworksheetMulti ackInfo = DataTransNativeMethods.AckCommonQueryworksheetMulti.Empty;
        public DataTransNativeMethods.AckCommonQueryworksheetMulti AckInfo
        {
            get { return this.ackInfo; }
            set { this.ackInfo = value; }
        }
        #endregion

        /// <summary>
        /// Delegates entirely to the acknowledgement structure's own ToString.
        /// </summary>
        public override string ToString()
        {
            return ackInfo.ToString();
        }
    }

    /// <summary>
    /// HandleNotifyWorkSheetChange命令请求信息
    /// </summary>
    public class DataCenterHandleNotifyWorkSheetChangeRequest :
        IEquatable<DataCenterHandleNotifyWorkSheetChangeRequest>
    {
        /// <summary>
        /// The only state of this request; equality, hashing and ToString all come from it.
        /// </summary>
        private DataTransNativeMethods.WorksheetInfoEx worksheetInfo;

        /// <summary>
        /// No validation: the worksheet record is stored exactly as passed.
        /// </summary>
        public DataCenterHandleNotifyWorkSheetChangeRequest(DataTransNativeMethods.WorksheetInfoEx worksheetInfo)
        {
            this.worksheetInfo = worksheetInfo;
        }

        #region IEquatable<DataCenterHandleNotifyWorkSheetChangeRequest> 成员
        /// <summary>
        /// Both operators route through Utility.ObjectHelper.Equals, with != negating the same
        /// call.
        /// </summary>
        public static bool operator ==(DataCenterHandleNotifyWorkSheetChangeRequest obj1, DataCenterHandleNotifyWorkSheetChangeRequest obj2)
        {
            return Utility.ObjectHelper.Equals(obj1, obj2);
        }
        public static bool operator !=(DataCenterHandleNotifyWorkSheetChangeRequest obj1, DataCenterHandleNotifyWorkSheetChangeRequest obj2)
        {
            return !(Utility.ObjectHelper.Equals(obj1, obj2));
        }


        /// <summary>
        /// Equal exactly when the other request is non-null and the two worksheet records are equal
        /// by the record's Equals.
        /// </summary>
        public bool Equals(DataCenterHandleNotifyWorkSheetChangeRequest other)
        {
            return !ReferenceEquals(other, null) &&
                (this.worksheetInfo.Equals(other.worksheetInfo));
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as DataCenterHandleNotifyWorkSheetChangeRequest);
        }

        /// <summary>
        /// Hashes the worksheet record's SampleId.
        /// </summary>
        public override int GetHashCode()
        {
            return this.worksheetInfo.SampleId.GetHashCode();
        }
        #endregion

        #region 属性
        /// <summary>
        /// 工作单信息
        /// </summary>
        public DataTransNativeMethods.WorksheetInfoEx WorksheetInfo
        {
            get
            {
                return this.worksheetInfo;
            }
        }
        #endregion

        /// <summary>
        /// Prints only the worksheet record, with no class name around it.
        /// </summary>
        public override string ToString()
        {
            return this.WorksheetInfo.ToString();
        }
    }

    /// <summary>
    /// Event wrapper for a worksheet-change notice. Its internal constructor rejects null, and
    /// Request has no setter.
    /// </summary>
    public class DataCenterHandleNotifyWorkSheetChangeEventArgs : EventArgs
    {
        private DataCenterHandleNotifyWorkSheetChangeRequest request;

        internal DataCenterHandleNotifyWorkSheetChangeEventArgs(DataCenterHandleNotifyWorkSheetChangeRequest srcRequest)
        {
            if (srcRequest == null)
            {
                throw new ArgumentNullException("srcRequest");
            }
            this.request = srcRequest;
        }

        /// <summary>
        /// 接收到的工作单改变请求
        /// </summary>
        public DataCenterHandleNotifyWorkSheetChangeRequest Request
        {
            get
            {
                return this.request;
            }
        }
    }
    #endregion

    #region DataCenter辅助事件参数
    /// <summary>
    /// Unlike most arguments here, this one has a public constructor and two setters. A handler
    /// receives the serial number and writes back its verdict in SerialnoValid, and it can also
    /// reassign Serialno.
    /// </summary>
    public class DataCenterHandleConfirmIvdSerialnoEventArgs : EventArgs, IEquatable<DataCenterHandleConfirmIvdSerialnoEventArgs>
    {
        #region 字段、属性
        /// <summary>
        /// Defaults to true, so a serial number counts as valid unless a handler sets this to
        /// false.
        /// </summary>
        private bool serialnoValid = true;

        private string serialno = string.Empty;
        
        /// <summary>
        /// Accepts any value, null included; GetHashCode handles the null case explicitly.
        /// </summary>
        public DataCenterHandleConfirmIvdSerialnoEventArgs(string srcSerialno)
        {
            this.serialno = srcSerialno;
        }

        public string Serialno
        {
            get
            {
                return this.serialno;
            }
            set
            {
                this.serialno = value;
            }
        }
        public bool SerialnoValid
        {
            get
            {
                return this.serialnoValid;
            }
            set
            {
                this.serialnoValid = value;
            }
        }
        #endregion

        #region IEquatable 成员
        public static bool operator ==(DataCenterHandleConfirmIvdSerialnoEventArgs obj1, DataCenterHandleConfirmIvdSerialnoEventArgs obj2)
        {
            return Utility.ObjectHelper.Equals(obj1, obj2);
        }
        public static bool operator !=(DataCenterHandleConfirmIvdSerialnoEventArgs obj1, DataCenterHandleConfirmIvdSerialnoEventArgs obj2)
        {
            return !(Utility.ObjectHelper.Equals(obj1, obj2));
        }


        #region IEquatable 成员
        /// <summary>
        /// Compares both the serial number and the validity flag. Two instances with the same
        /// serial number but different verdicts are not equal.
        /// </summary>
        public bool Equals(DataCenterHandleConfirmIvdSerialnoEventArgs other)
        {
            return !ReferenceEquals(other, null) &&
                (
                    (this.serialno == other.serialno) &&
                    (this.serialnoValid == other.serialnoValid)
                );
        }
        public override bool Equals(object obj)
        {
            return Equals(obj as DataCenterHandleConfirmIvdSerialnoEventArgs);
        }
        /// <summary>
        /// A null serial number hashes to 0. Because Serialno is settable, reassigning it changes
        /// the hash of an existing instance.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.serialno == null)
            {
                return new int();
            }
            return this.serialno.GetHashCode();
        }
        #endregion
        #endregion

        /// <summary>
        /// Reads through the properties, so it shows the values a handler may have written back.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture,
                "DataCenterHandleConfirmIvdSerialnoEventArgs(Serialno={0}, SerialnoValid={1})",
                this.Serialno,
                this.SerialnoValid);
        }
    }
    #region 血常规
    /// <summary>
    /// Wraps one native structure. The field starts as its Empty value and is always replaced by
    /// the internal constructor.
    /// </summary>
    public class DataCenterHandleBloodCtrArrivedEventArgs : EventArgs
    {
        #region 字段、属性
        /// <summary>
        /// Read-only after construction, because Ctr has only a getter.
        /// </summary>
        private DataTransNativeMethods.EvtBloodCtr ctr = DataTransNativeMethods.EvtBloodCtr.Empty;

        internal DataCenterHandleBloodCtrArrivedEventArgs(DataTransNativeMethods.EvtBloodCtr srcCtr)
        {
            ctr = srcCtr;
        }

        public DataTransNativeMethods.EvtBloodCtr Ctr
        {
            get
            {
                return ctr;
            }
        }
        #endregion
    }
    #endregion

    #region 通用事件参数
    /// <summary>
    /// Wraps the common result structure. It is created only inside this assembly and is read-only
    /// for handlers.
    /// </summary>
    public class DataCenterHandleCommonCtrArrivedEventArgs : EventArgs
    {
        #region 字段、属性
        private DataTransNativeMethods.EvtCommonCtr ctr = DataTransNativeMethods.EvtCommonCtr.Empty;

        internal DataCenterHandleCommonCtrArrivedEventArgs(DataTransNativeMethods.EvtCommonCtr srcCtr)
        {
            ctr = srcCtr;
        }

        /// <summary>
        /// CBC+DIFF(CBC+DIFF+CRP)质控结果
        /// </summary>
        public DataTransNativeMethods.EvtCommonCtr Ctr
        {
            get
            {
                return ctr;
            }
        }
        #endregion

        /// <summary>
        /// Formats the wrapped structure through its own ToString under the current culture.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture,
                "DataCenterHandleCommonCtrArrivedEventArgs(ctr={0})",
                this.ctr);
        }
    }
    /// <summary>
    /// Carries a single quality-control settings structure to handlers. The structure is read-only,
    /// while ParseFlag is the one value a handler can change.
    /// </summary>
    public class DataCenterHandleBloodQcSingleSetArrivedEventArgs : EventArgs
    {
        #region 字段、属性
        /// <summary>
        /// Starts false and stays false unless a handler sets it; nothing in this class sets it.
        /// </summary>
        private bool parseFlag = false;
        private DataTransNativeMethods.CmdSetCommonQcLjSingleFile qcrSet = DataTransNativeMethods.CmdSetCommonQcLjSingleFile.Empty;

        /// <summary>
        /// Stores the structure only; ParseFlag keeps its false default.
        /// </summary>
        internal DataCenterHandleBloodQcSingleSetArrivedEventArgs(DataTransNativeMethods.CmdSetCommonQcLjSingleFile srcQcrSet)
        {
            qcrSet = srcQcrSet;
        }

        public DataTransNativeMethods.CmdSetCommonQcLjSingleFile QcrSet
        {
            get
            {
                return qcrSet;
            }
        }

        public bool ParseFlag
        {
            get
            {
                return parseFlag;
            }
            set
            {
                parseFlag = value;
            }
        }
        #endregion
    }
    #region 血常规
    /// <summary>
    /// Read-only wrapper for one native structure, created only inside this assembly.
    /// </summary>
    public class DataCenterHandleBloodQcrArrivedEventArgs : EventArgs
    {
        #region 字段、属性
        private DataTransNativeMethods.EvtBloodQcr qcr = DataTransNativeMethods.EvtBloodQcr.Empty;
        
        internal DataCenterHandleBloodQcrArrivedEventArgs(DataTransNativeMethods.EvtBloodQcr srcQcr)
        {
            qcr = srcQcr;
        }

        public DataTransNativeMethods.EvtBloodQcr Qcr
        {
            get
            {
                return qcr;
            }
        }
        #endregion
    }
    #endregion

    #region CRP
    /// <summary>
    /// Read-only wrapper for the CRP quality-control structure; the Empty initializer is always
    /// replaced by the internal constructor.
    /// </summary>
    public class DataCenterHandleCrpQcrArrivedEventArgs : EventArgs
    {
        #region 字段、属性
        private DataTransNativeMethods.EvtQcCrpr qcr = DataTransNativeMethods.EvtQcCrpr.Empty;
        
        internal DataCenterHandleCrpQcrArrivedEventArgs(DataTransNativeMethods.EvtQcCrpr srcQcr)
        {
            qcr = srcQcr;
        }

        public DataTransNativeMethods.EvtQcCrpr Qcr
        {
            get
            {
                return qcr;
            }
        }
        #endregion
    }
    #endregion

    #region 通用

    /// <summary>
    /// Read-only wrapper for the common quality-control result, created through an internal
    /// constructor.
    /// </summary>
    public class DataCenterHandleCommonQcrArrivedEventArgs : EventArgs
    {
       #region 字段、属性
        private DataTransNativeMethods.EvtCommonQcr qcr = DataTransNativeMethods.EvtCommonQcr.Empty;
       
        
        internal DataCenterHandleCommonQcrArrivedEventArgs(DataTransNativeMethods.EvtCommonQcr srcQcr)
        {
            qcr = srcQcr;
        }
        
        /// <summary>
        /// CBC+DIFF(CBC+DIFF+CRP)质控结果
        /// </summary>
        public DataTransNativeMethods.EvtCommonQcr Qcr
        {
            get
            {
                return qcr;
            }
        }
        #endregion
        
        /// <summary>
        /// Prints the wrapped structure through its own ToString.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture,
                "DataCenterHandleCommonQcrArrivedEventArgs(qcr={0})",
                this.qcr);
        }
    }

    /// <summary>
    /// Query arguments a handler completes: the query arrives through a public constructor, and
    /// Query, Results and IsOk are all settable.
    /// </summary>
    public class QueryParamResultEventArgs : EventArgs
    {
        private DataTransNativeMethods.CmdQueryparamresult query;
        /// <summary>
        /// Left at the bool default of false until a handler sets it.
        /// </summary>
        private bool isOk;
        /// <summary>
        /// Starts as an empty list, so Results is not null until someone assigns null through the
        /// setter.
        /// </summary>
        private System.Collections.Generic.List<DataTransNativeMethods.QueryCtrParam> results =
            new System.Collections.Generic.List<DataTransNativeMethods.QueryCtrParam>();

        /// <summary>
        /// Sets only the query; IsOk stays false and Results stays empty.
        /// </summary>
        public QueryParamResultEventArgs(DataTransNativeMethods.CmdQueryparamresult srcQuery)
        {
            query = srcQuery;
        }
        public DataTransNativeMethods.CmdQueryparamresult Query
        {
            get { return query; }
            set { query = value; }
        }

        public System.Collections.Generic.List<DataTransNativeMethods.QueryCtrParam> Results
        {
            get { return results; }
            set { results = value; }
        }

        public bool IsOk
        {
            get { return isOk; }
            set { isOk = value; }
        }

        /// <summary>
        /// The results list is passed to the format as is, so what it prints is the list's own
        /// ToString rather than its items.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture,
                   "QueryParamResultEventArgs(query={0},isOk={1},results={2})",
                   this.query,
                   this.isOk,
                   this.results);
        }
    }
    #endregion

    #region AN
    /// <summary>
    /// Read-only wrapper for one native CRP structure, created only inside this assembly.
    /// </summary>
    public class DataCenterHandleBloodCRPArrivedEventArgs : EventArgs
    {
        #region 字段、属性
        private DataTransNativeMethods.CtrCRP crp = DataTransNativeMethods.CtrCRP.Empty;
        
        internal DataCenterHandleBloodCRPArrivedEventArgs(DataTransNativeMethods.CtrCRP srcCrp)
        {
            crp = srcCrp;
        }

        public DataTransNativeMethods.CtrCRP Crp
        {
            get
            {
                return crp;
            }
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Read-only wrapper for the start-counting structure; Evt has no setter.
    /// </summary>
    public class DataCenterHandleStartCountingEventArgs : EventArgs
    {
        #region 字段、属性
        private DataTransNativeMethods.EvtCommonStartcounting evt = DataTransNativeMethods.EvtCommonStartcounting.Empty;

        internal DataCenterHandleStartCountingEventArgs(DataTransNativeMethods.EvtCommonStartcounting srcEvt)
        {
            evt = srcEvt;
        }

        public DataTransNativeMethods.EvtCommonStartcounting Evt
        {
            get
            {
                return evt;
            }
        }
        #endregion
        
        /// <summary>
        /// Prints the wrapped structure through its own ToString.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture,
                "DataCenterHandleStartCountingEventArgs(evt={0})",
                this.evt);
        }
    }

    /// <summary>
    /// 推片结束事件参数
    /// </summary>
    public class DataCenterHandleSmearResultArrivedEventArgs : EventArgs
    {
        #region 字段、属性
        /// <summary>
        /// Starts as EvtSmearResult.Empty and is always replaced by the internal constructor.
        /// </summary>
        private DataTransNativeMethods.EvtSmearResult result = DataTransNativeMethods.EvtSmearResult.Empty;

        internal DataCenterHandleSmearResultArrivedEventArgs(DataTransNativeMethods.EvtSmearResult srcResult)
        {
            result = srcResult;
        }

        public DataTransNativeMethods.EvtSmearResult Result
        {
            get
            {
                return result;
            }
        }
        #endregion
        
        /// <summary>
        /// Prints the wrapped result through its own ToString.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture,
                "DataCenterHandleSmearResultArrivedEventArgs(result={0})",
                this.result);
        }
    }

    /// <summary>
    /// Carries a list of unit records together with the serial number, unit type and IVD type they
    /// belong to. All four values come from the internal constructor and have no setters.
    /// </summary>
    public class DataCenterHandleCurrentParamUnitArrivedEventArgs : EventArgs
    {
        #region 字段、属性
        private DataTransNativeMethods.IVDType ivdType;

        private string serialno;
        
        private string unitType;
        
        /// <summary>
        /// This initializer is always overwritten, because the constructor assigns the caller's
        /// list.
        /// </summary>
        private System.Collections.Generic.List<DataTransNativeMethods.CommonUnitinfo> unitInfos =
            new System.Collections.Generic.List<DataTransNativeMethods.CommonUnitinfo>();

        /// <summary>
        /// Nothing is checked, so any argument may be null. The list is stored by reference, and
        /// later changes made by the caller or a handler to its items show in UnitInfos.
        /// </summary>
        internal DataCenterHandleCurrentParamUnitArrivedEventArgs(System.Collections.Generic.List<DataTransNativeMethods.CommonUnitinfo> srcUnitInfos, string srcSerialno, string srcUnitType,
            DataTransNativeMethods.IVDType srcIvdTpe)
        {
            unitInfos = srcUnitInfos;

            unitType = srcUnitType;

            ivdType = srcIvdTpe;

            serialno = srcSerialno;
        }

        public DataTransNativeMethods.IVDType IvdType
        {
            get { return ivdType; }
        }
        
        public string UnitType
        {
            get { return unitType; }
        }

        public string Serialno
        {
            get { return serialno; }
        }

        /// <summary>
        /// Returns the stored list itself, so handlers can add or remove items even though the
        /// property has no setter.
        /// </summary>
        public System.Collections.Generic.List<DataTransNativeMethods.CommonUnitinfo> UnitInfos
        {
            get { return unitInfos; }
        }
        #endregion
    }

    #region A1c
    /// <summary>
    /// Read-only wrapper for the A1c structure, created only through the internal constructor.
    /// </summary>
    public class DataCenterHandleBloodA1cArrivedEventArgs : EventArgs
    {
        #region 字段、属性
        private DataTransNativeMethods.EvtA1cCtr ctr = DataTransNativeMethods.EvtA1cCtr.Empty;
        
        internal DataCenterHandleBloodA1cArrivedEventArgs(DataTransNativeMethods.EvtA1cCtr srcCtr)
        {
            ctr = srcCtr;
        }

        public DataTransNativeMethods.EvtA1cCtr Ctr
        {
            get
            {
                return ctr;
            }
        }
        #endregion
    }

    /// <summary>
    /// The constructor is public here, so code outside this assembly can also create these
    /// arguments. The capability is read-only afterwards.
    /// </summary>
    public class DataCenterHandleA1cIvdCapabilityArrivedEventArgs : EventArgs
    {
        #region 字段、属性
        private DataTransNativeMethods.EvtA1cIvdCapability capability = DataTransNativeMethods.EvtA1cIvdCapability.Empty;

        public DataCenterHandleA1cIvdCapabilityArrivedEventArgs(DataTransNativeMethods.EvtA1cIvdCapability srcCapability)
        {
            capability = srcCapability;
        }


        public DataTransNativeMethods.EvtA1cIvdCapability Capability
        {
            get
            {
                return capability;
            }
        }
        #endregion
        
        /// <summary>
        /// Prints the wrapped capability through its own ToString under the current culture.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture,
                "DataCenterHandleA1cIvdCapabilityArrivedEventArgs(capability={0})",
                this.capability);
        }
    }
    #endregion
    #endregion
    #endregion
}
