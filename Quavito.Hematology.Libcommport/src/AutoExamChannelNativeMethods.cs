/*
 * Declares the managed side of a native auto-exam channel interface: size limits, cdecl callback
 * signatures that native code uses to push events, enums marshalled as 4-byte integers, and
 * structs whose fixed-size byte and struct arrays follow the native memory layout. Text fields are
 * stored as fixed-length byte buffers and exposed as string properties that convert through
 * GetString and GetBytes, using the same length as each field's SizeConst. Each Empty factory
 * assigns every byte buffer and array through its setter, and each array setter pads its input to
 * the full declared capacity, because the marshaller rejects an embedded array shorter than
 * SizeConst. Count fields such as ValidCount or TubeCount are kept apart from the padded arrays
 * and must be set by the caller; SetCarrierUnmountTubeInfo shows the clamping and pairing this
 * needs.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Libcommport {
	/// <summary>
	/// Holds only constants, delegate types, enums, nested structs and one static helper, so it
	/// carries no instance state. The nested structs call GetString and GetBytes unqualified, which
	/// reaches them through this class's base type.
	/// </summary>
	public class AutoExamChannelNativeMethods : CommportGenericNativeDefine {
		
		#region membersAutoexamsyschannel
		/// <summary>
		/// Equals the number of tube barcode fields declared in Rack: TubeSampleID1 through
		/// TubeSampleID10.
		/// </summary>
		private const int MAX_TUBENUM_IN_RACK = 10;
		/// <summary>
		/// Fixes the length of EvtRackCache's embedded Rack array. By the declared sizes, one Rack
		/// marshals to 4 + 40 + 10 × 128 = 1324 bytes, so the cache array is 50 × 1324 = 66,200
		/// bytes, plus the 4-byte count.
		/// </summary>
		private const int MAX_RACKCACHE_COUNT = 50;
		/// <summary>
		/// Marks an unset rack or carrier number in the Empty factories (Shelfno, CarrierNo,
		/// StartCarrierNo, StopCarrierNo, PreviousNormalCarrierId). It is -1 so that it can't be
		/// mistaken for a real number counted from zero or one.
		/// </summary>
		public const int INVALID_RACKID = -1;
		/// <summary>
		/// Fixes the length of the Orders array in AckQueryCarrierOrders. Its setter throws if
		/// given more than this many entries.
		/// </summary>
		public const int MAX_CARRIER_COUNT = 100;
		/// <summary>
		/// Fixes the length of the per-carrier tube arrays in EvtCarrierUnmount,
		/// CmdQueryCarrierDispatchingInfo and AckQueryCarrierDispatchingInfo.
		/// SetCarrierUnmountTubeInfo clamps its input to this value.
		/// </summary>
		public const int MAX_TUBENUM_IN_CARRIER = 20;
		/// <summary>
		/// Fixes the length of SyncSpecialCarrierOrder.Conditions, independent of
		/// ValidConditionCount.
		/// </summary>
		public const int MAX_CONDITION_COUNT_PER_ORDER = 20;
		/// <summary>
		/// Fixes the length of EvtSyncSpecialCarrierOrder.Orders. By the declared sizes, each order
		/// marshals to 16 + 20 × 192 + 128 = 3984 bytes, so the whole event is 4 + 50 × 3984 =
		/// 199,204 bytes.
		/// </summary>
		public const int MAX_SPECIAL_CARRIER_ORDER_COUNT = 50;
		
		
		#region Delegate Functions
        /// <summary>
        /// Every callback here is declared cdecl, so the native side must call it with that
        /// convention. A delegate instance handed to native code must stay referenced from managed
        /// code for as long as native code may call it, or the garbage collector can reclaim it and
        /// leave native code calling a dead pointer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackHandleNetChangedMsg(IntPtr handle,
                                                          ref NetStateEvt netState);

        /// <summary>
        /// The ref parameter makes the marshaller copy the native ResolveState into a managed value
        /// for the handler's use.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackNotifyResolveState(IntPtr handle,
                                                          ref ResolveState state);

        /// <summary>
        /// Receives the event as a raw pointer rather than a typed ref parameter, so the handler
        /// must read the memory itself before the call returns.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackSampleCenterNotifySynRackCache(IntPtr handle,
                                                          IntPtr evt);
        /// <summary>
        /// The parameter type matches CmdUpdateTubeDispatchingInfo below, so changes to that
        /// struct's field order or sizes change what this callback reads.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackAutoExamSystemNotifyUpdateTubeDispatchingInfo(IntPtr handle,
                                                                    ref CmdUpdateTubeDispatchingInfo cmd);
        /// <summary>
        /// Like the rack cache callback, this takes an untyped pointer, so nothing in the signature
        /// ties it to a particular struct layout.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackSampleCenterNotifyCarrierUnmount(IntPtr handle,
                                                                       IntPtr evt);

        /// <summary>
        /// Delivers an EvtAutoAuthorized, which carries only four reserved 32-byte buffers.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackSampleCenterNotifyAutoAuthorized(IntPtr handle,
                                                        ref EvtAutoAuthorized evt);

        /// <summary>
        /// Delivers a CmdQueryCarrierOrders by reference; the answer type declared for it here is
        /// AckQueryCarrierOrders.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackSampleCenterNotifyQueryCarrierOrders(IntPtr handle,
                                                        ref  CmdQueryCarrierOrders  cmd);

        /// <summary>
        /// Receives its command as a raw pointer, so the handler must read the command memory
        /// itself.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackSampleCenterNotifyQueryCarrierDispatchingInfo(IntPtr handle,
                                                                    IntPtr cmd);

        /// <summary>
        /// Delivers the largest structure in this file by reference, roughly 199 KB by the declared
        /// sizes, and the marshaller copies all of it on each call.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CallbackAutoExamSystemNotifySyncSpecialCarrierOrder(IntPtr handle,
                                                                    ref EvtSyncSpecialCarrierOrder evt);
		#endregion
		#endregion

        /// <summary>
        /// Protected, so instances can only come from a derived type; everything else in the class
        /// is static or nested.
        /// </summary>
        protected AutoExamChannelNativeMethods() {
        }

        #region Enums
        /// <summary>
        /// Marshalled as a 4-byte integer wherever it is used as a field; -1 is the unset value
        /// taken by CmdUpdateTubeDispatchingInfo.Empty.
        /// </summary>
        public enum ExamSource
        {
            EXAMSOURCE_INVALID = -1,   /* Whatever */
            EXAMSOURCE_AUTO = 0,   /* Automatic */
            EXAMSOURCE_MANUAL = 1    /* Manual */
        }

        /// <summary>
        /// Explicit values keep the integers in step with the native side; Empty in
        /// EvtCarrierUnmount defaults the reason to the zero value.
        /// </summary>
        public enum CarrierUnmountReason {
            Carrier_UNMOUNT_REASON_OK = 0,
            Carrier_UNMOUNT_REASON_SCANFAIL = 1,
            Carrier_UNMOUNT_REASON_NOIVD = 2,
            Carrier_UNMOUNT_REASON_NOT_SUPPORTED = 3,
        }

        /// <summary>
        /// Only the first member has an explicit value, so the rest count up from it:
        /// EVT_NETSTATE_CHANGED is 1, EVT_SYN_RACK_CACHE_NOTIFY is 9,
        /// EVT_SYNC_SPECIAL_CARRIER_ORDERS_NOTIFY is 15 and EVT_LAST is 16. Inserting or reordering
        /// a member shifts every later number.
        /// </summary>
        public enum ProxyEvtType {
             /// <summary>
             /// EVT_FIRST and EVT_LAST bracket the real event numbers, so a range check can require
             /// a value strictly between them.
             /// </summary>
             EVT_FIRST = 0,
             EVT_NETSTATE_CHANGED,
             EVT_REQUEST_RESOLVE_STATE, /* 了解这个格式内是否适合分析 */
             EVT_REQUEST_SYNC_RACK_OREDER,  /* 同步试管架预约信息 */
             EVT_QUERY_RACKORDER, /* 系统查询试管架预约信息 */
             EVT_REQUEST_UPDATE_SAMPLETESTINGINFO, /* 下发样本检验信息 */
             EVT_REQUEST_QUERY_RACKTESTINGINFO,  /* 请求查询试管架检验信息  */
             EVT_UNMOUNT_RACK_NOTIFY,   /* 试管架完成分析，出架 */
             EVT_ABNORMALUNMOUNT_RACK_NOTIFY,   /* LC通知试管架异常出架 */
             EVT_SYN_RACK_CACHE_NOTIFY,  /* 取样缓冲区 */
             EVT_REQUEST_UPDATE_TUBEDISPATHCINGINFO,
             EVT_CARRIER_UNMOUNT_NOTIFY,/* 轨道上的试管架出架 */
             EVT_AUTO_AUTHORIZED_NOTIFY,/* 自动审核出结果的样本调度信息 */
             EVT_REQUEST_QUERY_CARRIERORDERS,   /* 请求查询样本架预约信息 */
             EVT_REQUEST_QUERY_CARRIERDISPATCHINGINFO, /* 请求查询放置在轨道上的试管调度信息 */
             EVT_SYNC_SPECIAL_CARRIER_ORDERS_NOTIFY,  /* 同步样本架(特殊架)预约信息 */
             EVT_LAST
        }
        /// <summary>
        /// The Empty factories of the acknowledgement structs default to OPERATEERROR_INVALID
        /// rather than OK, so an ack that is never filled in does not report success.
        /// </summary>
        public enum OperateError {
            OPERATEERROR_OK = 0,   /* Operate finished. */
            OPERATEERROR_INVALID = 1,   /* Invalid parameter. */
            OPERATEERROR_UNMOUNT = 2,   /* Rack unmounted. */
            OPERATEERROR_FAULT = 3,    /* System fault */
            OPERATEERROR_BUSY = 4,   /* System busy */
            /// <summary>
            /// Explicit numbering keeps each integer stable, because these values cross the native
            /// boundary as 4-byte integers.
            /// </summary>
            OPERATEERROR_MODE_LIMIT = 5,    /* 模式限制 */
        }
        /// <summary>
        /// ResolveState.Empty picks UnResolved, so a state that is never filled in asks for
        /// analysis rather than skipping it.
        /// </summary>
        public enum SampleResolveState
        {
            Resolved = 0,   /* Need not analyze. */
            UnResolved = 1,    /* Need analyze. */
        }
        /// <summary>
        /// The zero member is the invalid one, so a zeroed command from default(...) reads as an
        /// invalid query type; CmdQueryCarrierOrders.Empty selects it too.
        /// </summary>
        public enum QueryOrderType {
            Query_IVANLID = 0,
            Query_ALL = 1,
            Query_SINGLE = 2,
        }
        /// <summary>
        /// The -1 member is the unset value used by TubeDispatchingInfo.Empty; zero means no
        /// restriction.
        /// </summary>
        public enum RerunInstrumentPolicy
        {
            RERUNINSTRUMENTPOLICY_INVALID = -1,
            RERUNINSTRUMENTPOLICY_NOLIMIT = 0,
            RERUNINSTRUMENTPOLICY_PRIOR_DIFFERENTINSTRUMENT = 1,
            RERUNINSTRUMENTPOLICY_PRIOR_SAMEINSTRUMENT = 2,
            RERUNINSTRUMENTPOLICY_DIFFERENTINSTRUMENT = 3,
            RERUNINSTRUMENTPOLICY_SAMEINSTRUMENT = 4
        }
        /// <summary>
        /// Zero is unknown, so a zeroed EvtCarrierUnmount has an unknown objective; Empty sets the
        /// same value explicitly.
        /// </summary>
        public enum CarrierObjective {
            CARRIER_OBJECTIVE_UNKNOWN = 0,
            CARRIER_OBJECTIVE_NORMALSAMPLE = 1,
            CARRIER_OBJECTIVE_QC = 2,
            CARRIER_OBJECTIVE_PREDILUTION = 3,
        }
        /// <summary>
        /// Has a single member at zero, which is also the value a zeroed SyncSpecialCarrierOrder
        /// holds.
        /// </summary>
        public enum RackSubType {
            Consistency = 0,
        }
        /// <summary>
        /// Has a single member at zero, set explicitly by SyncSpecialCarrierOrder.Empty.
        /// </summary>
        public enum TraversalDispatchMode {
            SpecifiedInstruments = 0,
        }
        #endregion

        #region Structure

        /// <summary>
        /// Identifies a sample by its barcode text and item type. The struct is embedded by value
        /// in ResolveState and CommonTubeInfo, so its field order and the 128-byte buffer are part
        /// of their layouts as well.
        /// </summary>
        public  struct SampleIdentifier : IEquatable<SampleIdentifier> {

            /// <summary>
            /// Marshalled inline as 128 single-byte elements; the SampleId setter passes the same
            /// 128 to GetBytes, and the two numbers must change together.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            byte[] sampleId;
            [MarshalAs(UnmanagedType.I4)]
            SampleItemType itemType;

            /// <summary>
            /// default(SampleIdentifier) leaves the byte buffer null, while Empty routes an empty
            /// string through the setter so the buffer is filled before the value is marshalled or
            /// compared.
            /// </summary>
            public static SampleIdentifier Empty {
                get {
                    SampleIdentifier s = new SampleIdentifier();
                    s.SampleId = string.Empty;
                    s.ItemType = SampleItemType.SAMPLE_ITEM_TYPE_NONE;
                    return s;
                }
            }

            public string SampleId {
                get { return GetString(sampleId); }
                set {
                    sampleId = GetBytes(value, 128);
                }
            }

            public SampleItemType ItemType {
                get { return itemType; }
                set { itemType = value; }
            }

            /// <summary>
            /// Both operators defer to ObjectHelper.Equals instead of calling the Equals method
            /// below directly.
            /// </summary>
            public static bool operator ==(SampleIdentifier obj1, SampleIdentifier obj2) {
                return ObjectHelper.Equals(obj1, obj2);
            }

            public static bool operator !=(SampleIdentifier obj1, SampleIdentifier obj2) {
                return !ObjectHelper.Equals(obj1, obj2);
            }

            #region IEquatable<SampleIdentifier> Members

            /// <summary>
            /// Compares the decoded strings rather than the byte arrays, so two buffers that
            /// GetString turns into the same text count as equal.
            /// </summary>
            public bool Equals(SampleIdentifier other) {
                return SampleId == other.SampleId && ItemType == other.ItemType;
            }

            public override bool Equals(object obj) {
                return obj is SampleIdentifier && Equals((SampleIdentifier)obj);
            }

            /// <summary>
            /// Hashes only SampleId, which keeps the hash consistent with Equals: values equal in
            /// both fields always have the same SampleId and so the same hash.
            /// </summary>
            public override int GetHashCode() {
                return SampleId.GetHashCode();
            }

            #endregion

            public override string ToString() {
                return string.Format("SampleIdentifier: SampleId={0}, ItemType={1}.", SampleId, ItemType);
            }

        }

		/// <summary>
		/// Carried by CallbackNotifyResolveState. It combines a sample identity, its tube position
		/// and a resolve flag, and the embedded structs are laid out inline in that order.
		/// </summary>
		public struct ResolveState
		{
            SampleIdentifier id;
            TubePosition tubepos;
            [MarshalAs(UnmanagedType.I4)]
            SampleResolveState state;

            public static ResolveState Empty {
                get {
                    ResolveState s = new ResolveState();
                    s.Id = SampleIdentifier.Empty;
                    s.Tubepos = TubePosition.Empty;
                    // Defaults to UnResolved, so a state that is never filled in means the sample
                    // still needs analysis.
                    s.State = SampleResolveState.UnResolved;
                    return s;
                }
            }

            public SampleIdentifier Id {
                get { return id; }
                set { id = value; }
            }

            public TubePosition Tubepos {
                get { return tubepos; }
                set { tubepos = value; }
            }

            public SampleResolveState State {
                get { return state; }
                set { state = value; }
            }
		}

		/// <summary>
		/// 更新样本检验信息失败时返回错误码
		/// </summary>
		public struct AckUpdateSampleTestingInfo
		{
            /// <summary>
            /// The struct's only field; it marshals as a single 4-byte integer.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
			OperateError error;

            /// <summary>
            /// Starts as OPERATEERROR_INVALID, so a caller must set the error explicitly to report
            /// success.
            /// </summary>
            public static AckUpdateSampleTestingInfo Empty {
                get {
                    AckUpdateSampleTestingInfo s = new AckUpdateSampleTestingInfo();
                    s.error = OperateError.OPERATEERROR_INVALID;
                    return s;
                }
            }

            public OperateError Error {
                get { return error; }
                set { error = value; }
            }

            public override string ToString() {
                return string.Format("AckUpdateSampleTestingInfo: Error = {0}", Error);
            }
		}

        /// <summary>
        /// 试管架架信息(一架10管位)
        /// </summary>
        public struct Rack {

            /// <summary>
            /// Rack number, set to INVALID_RACKID by Empty.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            int shelfno;
             /// <summary>
             /// 40-byte rack label; the RackIdentifier setter passes the same 40 to GetBytes.
             /// </summary>
             [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40, ArraySubType = UnmanagedType.I1)]
            byte[] rackIdentifier;						/* 试管架标识 */
             [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            byte[] tubeSampleID1;						/* 试管1样本检体条码ID,1-10试管架位 */
             [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            byte[] tubeSampleID2;						/* 试管2样本检体条码ID */
             [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            byte[] tubeSampleID3;						/* 试管3样本检体条码ID */
             [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            byte[] tubeSampleID4;						/* 试管4样本检体条码ID */
             [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            byte[] tubeSampleID5;						/* 试管5样本检体条码ID */
             [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            byte[] tubeSampleID6;						/* 试管6样本检体条码ID */
             [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            byte[] tubeSampleID7;						/* 试管7样本检体条码ID */
             [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            byte[] tubeSampleID8;						/* 试管8样本检体条码ID */
             [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            byte[] tubeSampleID9;						/* 试管9样本检体条码ID */
             [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.I1)]
            byte[] tubeSampleID10;						/* 试管10样本检体条码ID */

            /// <summary>
            /// Assigns all eleven buffers so that every embedded array has its declared length;
            /// EvtRackCache.Cache copies this value into each unused slot.
            /// </summary>
            public static Rack Empty {
                get {
                    Rack s = new Rack();
                    s.Shelfno = INVALID_RACKID;
                    s.RackIdentifier = string.Empty;
                    s.TubeSampleID1 = string.Empty;
                    s.TubeSampleID2 = string.Empty;
                    s.TubeSampleID3 = string.Empty;
                    s.TubeSampleID4 = string.Empty;
                    s.TubeSampleID5 = string.Empty;
                    s.TubeSampleID6 = string.Empty;
                    s.TubeSampleID7 = string.Empty;
                    s.TubeSampleID8 = string.Empty;
                    s.TubeSampleID9 = string.Empty;
                    s.TubeSampleID10 = string.Empty;
                    return s;
                }
            }

            public int Shelfno {
                get { return shelfno; }
                set { shelfno = value; }
            }

            public string RackIdentifier {
                get { return GetString(rackIdentifier); }
                set { rackIdentifier = GetBytes(value, 40); }
            }

            public string TubeSampleID1 {
                get { return GetString(tubeSampleID1); }
                set { tubeSampleID1 = GetBytes(value, 128); }
            }

            public string TubeSampleID2 {
                get { return GetString(tubeSampleID2); }
                set { tubeSampleID2 = GetBytes(value, 128); }
            }
            public string TubeSampleID3 {
                get { return GetString(tubeSampleID3); }
                set { tubeSampleID3 = GetBytes(value, 128); }
            }
            public string TubeSampleID4 {
                get { return GetString(tubeSampleID4); }
                set { tubeSampleID4 = GetBytes(value, 128); }
            }
            public string TubeSampleID5 {
                get { return GetString(tubeSampleID5); }
                set { tubeSampleID5 = GetBytes(value, 128); }
            }
            public string TubeSampleID6 {
                get { return GetString(tubeSampleID6); }
                set { tubeSampleID6 = GetBytes(value, 128); }
            }
            public string TubeSampleID7 {
                get { return GetString(tubeSampleID7); }
                set { tubeSampleID7 = GetBytes(value, 128); }
            }
            public string TubeSampleID8 {
                get { return GetString(tubeSampleID8); }
                set { tubeSampleID8 = GetBytes(value, 128); }
            }
            public string TubeSampleID9 {
                get { return GetString(tubeSampleID9); }
                set { tubeSampleID9 = GetBytes(value, 128); }
            }
            public string TubeSampleID10 {
                get { return GetString(tubeSampleID10); }
                set { tubeSampleID10 = GetBytes(value, 128); }
            }

            /// <summary>
            /// Formats with the current culture, so the way Shelfno is written can vary with the
            /// thread's culture settings.
            /// </summary>
            public override string ToString() {
                return string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    "Rack(shelfno={0}, rackIdentifier={1}, tubeSampleID1={2}, tubeSampleID2={3}, tubeSampleID3={4}, tubeSampleID4={5}, tubeSampleID5={6}, tubeSampleID6={7}, tubeSampleID7={8}, tubeSampleID8={9}, tubeSampleID9={10}, tubeSampleID10={11})",
                    Shelfno, RackIdentifier, TubeSampleID1, TubeSampleID2, TubeSampleID3, TubeSampleID4, TubeSampleID5, TubeSampleID6, TubeSampleID7, TubeSampleID8, TubeSampleID9, TubeSampleID10);
            }
        }

        /// <summary>
        /// LC请求已经预约但还未传输给分析仪的样本架
        /// </summary>
        public struct EvtRackCache {

            /// <summary>
            /// Number of meaningful entries at the start of cache. The Cache setter reads this
            /// field, so it must be assigned before Cache.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            int validRackCount;
            /// <summary>
            /// Always marshals 50 Rack entries whatever validRackCount says; the unused tail is
            /// padded with Rack.Empty by the setter.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_RACKCACHE_COUNT)]
            Rack[] cache;

            /// <summary>
            /// Sets the count field directly to zero first, because the Cache setter that follows
            /// copies that many entries from its argument.
            /// </summary>
            public static EvtRackCache Empty {
                get {
                    EvtRackCache s = new EvtRackCache();
                    s.validRackCount = 0;
                    // Although a zero-length array is passed, the setter stores 50 Rack.Empty
                    // entries, so Empty.Cache.Length is 50.
                    s.Cache = new Rack[0];
                    return s;
                }
            }

            public int ValidRackCount {
                get { return validRackCount; }
                set { validRackCount = value; }
            }

            /// <summary>
            /// The getter returns the stored padded array itself, so changing its elements changes
            /// the struct's copy.
            /// </summary>
            public Rack[] Cache {
                get { return cache; }
                set {
                    // Enumerable.Repeat evaluates Rack.Empty once and copies that one value into
                    // every slot, so all 50 padding entries start with the same buffer arrays.
                    cache = Enumerable.ToArray(Enumerable.Repeat(Rack.Empty, MAX_RACKCACHE_COUNT));
                    // Copies validRackCount entries, not value.Length. With ValidRackCount = 3 and
                    // a three-element array, slots 0–2 take the input and slots 3–49 stay empty. A
                    // count larger than value.Length or larger than 50 makes Array.Copy throw
                    // ArgumentException, and a null value throws ArgumentNullException.
                    Array.Copy(value, cache, validRackCount);
                }
            }
        }

         /// <summary>
         /// Pairs a sample identity with its tube position. It is embedded by value in
         /// TubeDispatchingInfo, CommonTubeOpInfo and CmdQueryCarrierDispatchingInfo.
         /// </summary>
         public  struct CommonTubeInfo : IEquatable<CommonTubeInfo> {

            SampleIdentifier id;
            CommonTubePosition pos;

            public static CommonTubeInfo Empty {
                get {
                    CommonTubeInfo s = new CommonTubeInfo();
                    s.Id = SampleIdentifier.Empty;
                    s.Pos = CommonTubePosition.Empty;
                    return s;
                }
            }

            public SampleIdentifier Id {
                get { return id; }
                set { id = value; }
            }

            public CommonTubePosition Pos {
                get { return pos; }
                set { pos = value; }
            }

            public static bool operator ==(CommonTubeInfo obj1, CommonTubeInfo obj2) {
                return ObjectHelper.Equals(obj1, obj2);
            }

            public static bool operator !=(CommonTubeInfo obj1, CommonTubeInfo obj2) {
                return !ObjectHelper.Equals(obj1, obj2);
            }

            #region IEquatable<CommonTubeInfo> Members

            /// <summary>
            /// Uses the == operators of both field types, so its result depends on how ObjectHelper
            /// and CommonTubePosition compare values.
            /// </summary>
            public bool Equals(CommonTubeInfo other) {
                return id == other.id &&
                    pos == other.pos;
            }

            public override bool Equals(object obj) {
                return obj is CommonTubeInfo && Equals((CommonTubeInfo)obj);
            }

            /// <summary>
            /// Hashes only the sample identity, which stays consistent with Equals because equal
            /// values must have equal ids.
            /// </summary>
            public override int GetHashCode() {
                return id.GetHashCode();
            }
            #endregion

            public override string ToString() {
                return string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    "CommonTubeInfo(Id={0}, Pos={1})",
                    Id, Pos);
            }

        }

		/// <summary>
		/// 通知LC调度结果
		/// </summary>
        public struct TubeDispatchingInfo : IEquatable<TubeDispatchingInfo>  {

            /// <summary>
            /// The tube identity sits first in the layout, ahead of the rerun policy and the five
            /// 32-byte buffers.
            /// </summary>
            CommonTubeInfo tubeInfo;
            [MarshalAs(UnmanagedType.I4)]
            RerunInstrumentPolicy rerunInstrument;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] analyzeMode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve4;
            /// <summary>
            /// Assigns tubeInfo and rerunInstrument directly to their fields but sends each string
            /// through its setter, so all five buffers are 32 bytes long.
            /// AckQueryCarrierDispatchingInfo uses this value as padding.
            /// </summary>
            public static TubeDispatchingInfo Empty {
                get {
                    TubeDispatchingInfo s = new TubeDispatchingInfo();
                    s.tubeInfo = AutoExamChannelNativeMethods.CommonTubeInfo.Empty;
                    s.rerunInstrument = RerunInstrumentPolicy.RERUNINSTRUMENTPOLICY_INVALID;
                    s.AnalyzeMode = string.Empty;
                    s.Reserve1 = string.Empty;
                    s.Reserve2 = string.Empty;
                    s.Reserve3 = string.Empty;
                    s.Reserve4 = string.Empty;
                    return s;
                }
            }

            public CommonTubeInfo TubeInfo {
                get { return tubeInfo; }
                set { tubeInfo = value; }
            }

            public RerunInstrumentPolicy RerunInstrument {
                get { return rerunInstrument; }
                set { rerunInstrument = value; }
            }

            public string AnalyzeMode {
                get { return GetString(analyzeMode); }
                set { analyzeMode = GetBytes(value, 32); }
            }

            public string Reserve1 {
                get { return GetString(reserve1); }
                set { reserve1 = GetBytes(value, 32); }
            }
            public string Reserve2 {
                get { return GetString(reserve2); }
                set { reserve2 = GetBytes(value, 32); }
            }
            public string Reserve3 {
                get { return GetString(reserve3); }
                set { reserve3 = GetBytes(value, 32); }
            }
            public string Reserve4 {
                get { return GetString(reserve4); }
                set { reserve4 = GetBytes(value, 32); }
            }

            public static bool operator ==(TubeDispatchingInfo obj1, TubeDispatchingInfo obj2) {
                return ObjectHelper.Equals(obj1, obj2);
            }

            public static bool operator !=(TubeDispatchingInfo obj1, TubeDispatchingInfo obj2) {
                return !ObjectHelper.Equals(obj1, obj2);
            }

            #region IEquatable<TubeDispatchingInfo> Members

            /// <summary>
            /// Compares every field, with strings compared after decoding; tubeInfo goes through
            /// CommonTubeInfo's == operator.
            /// </summary>
            public bool Equals(TubeDispatchingInfo other) {
                return tubeInfo == other.tubeInfo &&
                    RerunInstrument == other.RerunInstrument &&
                    AnalyzeMode == other.AnalyzeMode &&
                    Reserve1 == other.Reserve1 &&
                    Reserve2 == other.Reserve2 &&
                    Reserve3 == other.Reserve3 &&
                    Reserve4 == other.Reserve4;
            }

            public override bool Equals(object obj) {
                return obj is TubeDispatchingInfo && Equals((TubeDispatchingInfo)obj);
            }

            /// <summary>
            /// Delegates to CommonTubeInfo's hash, which in turn hashes only the sample id, so
            /// dispatch entries for the same sample collide in hash tables while still being told
            /// apart by Equals.
            /// </summary>
            public override int GetHashCode() {
                return tubeInfo.GetHashCode();
            }

            #endregion

            public override string ToString() {
                return string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    "TubeDispatchingInfo(TubeInfo={0}, RerunInstrument={1}, AnalyzeMode={2}, Reserve1={3}, Reserve2={4}, Reserve3={5}, Reserve4={6})",
                    TubeInfo, RerunInstrument, AnalyzeMode, Reserve1, Reserve2, Reserve3, Reserve4);
            }
        }

        /// <summary>
        /// LC查询ErrorCode异常后会下发指定样本id重下和重下实验模式  
        /// </summary>
        public struct CmdUpdateTubeDispatchingInfo : IEquatable<CmdUpdateTubeDispatchingInfo> {
                       
            
            /// <summary>
            /// Embeds a whole TubeDispatchingInfo inline, so that struct's layout is part of this
            /// command's layout and of the callback that delivers it.
            /// </summary>
            TubeDispatchingInfo dispatchingInfo;
            
            /// <summary>
            /// Tells automatic and manual exams apart; Empty leaves it at the invalid -1.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            ExamSource source;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve4;
            /// <summary>
            /// Copies a fully padded TubeDispatchingInfo.Empty into the field, so a command built
            /// from Empty has every nested buffer sized before marshalling.
            /// </summary>
            public static CmdUpdateTubeDispatchingInfo Empty {
                get {
                    CmdUpdateTubeDispatchingInfo s = new CmdUpdateTubeDispatchingInfo();
                    s.dispatchingInfo = TubeDispatchingInfo.Empty;
                    // EXAMSOURCE_INVALID is the marker for an unset source.
                    s.Source = ExamSource.EXAMSOURCE_INVALID;
                    s.Reserve1 = string.Empty;
                    s.Reserve2 = string.Empty;
                    s.Reserve3 = string.Empty;
                    s.Reserve4 = string.Empty;
                    return s;
                }
            }

            public TubeDispatchingInfo DispatchingInfo {
                get { return dispatchingInfo; }
                set { dispatchingInfo = value; }
            }

            public ExamSource Source {
                get { return source; }
                set { source = value; }
            }

            public string Reserve1 {
                get { return GetString(reserve1); }
                set { reserve1 = GetBytes(value, 32); }
            }
            public string Reserve2 {
                get { return GetString(reserve2); }
                set { reserve2 = GetBytes(value, 32); }
            }
            public string Reserve3 {
                get { return GetString(reserve3); }
                set { reserve3 = GetBytes(value, 32); }
            }
            public string Reserve4 {
                get { return GetString(reserve4); }
                set { reserve4 = GetBytes(value, 32); }
            }

            public static bool operator ==(CmdUpdateTubeDispatchingInfo obj1, CmdUpdateTubeDispatchingInfo obj2) {
                return ObjectHelper.Equals(obj1, obj2);
            }

            public static bool operator !=(CmdUpdateTubeDispatchingInfo obj1, CmdUpdateTubeDispatchingInfo obj2) {
                return !ObjectHelper.Equals(obj1, obj2);
            }

            #region IEquatable<CmdUpdateTubeDispatchingInfo> Members

            public bool Equals(CmdUpdateTubeDispatchingInfo other) {
                return dispatchingInfo == other.dispatchingInfo &&
                    Source == other.Source &&
                    Reserve1 == other.Reserve1 &&
                    Reserve2 == other.Reserve2 &&
                    Reserve3 == other.Reserve3 &&
                    Reserve4 == other.Reserve4;
            }

            public override bool Equals(object obj) {
                return obj is CmdUpdateTubeDispatchingInfo && Equals((CmdUpdateTubeDispatchingInfo)obj);
            }

            public override int GetHashCode() {
                return dispatchingInfo.GetHashCode();
            }

            #endregion

            public override string ToString() {
                return string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    "CmdUpdateTubeDispatchingInfo(DispatchingInfo={0}, Source={1}, Reserve1={2}, Reserve2={3}, Reserve3={4}, Reserve4={5})",
                    DispatchingInfo, Source, Reserve1, Reserve2, Reserve3, Reserve4);
            }

        }
        
      /// <summary>
        /// 更新样本检验信息返回消息, 成功时error填OPERATEERROR_OK
        /// </summary>
        public struct AckUpdateTubeDispatchingInfo {
            /// <summary>
            /// Reply to an update command; Error carries the outcome and the four reserved buffers
            /// follow it.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            OperateError error;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve1;                    /* 预留 */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve2;                    /* 预留 */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve3;                    /* 预留 */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve4;                    /* 预留 */
            /// <summary>
            /// Returns a failure reply (OPERATEERROR_INVALID) with sized reserve buffers, for
            /// handlers that must answer before knowing the outcome.
            /// </summary>
            public static AckUpdateTubeDispatchingInfo Empty {
                get {
                    AckUpdateTubeDispatchingInfo s = new AckUpdateTubeDispatchingInfo();
                    s.Error = OperateError.OPERATEERROR_INVALID;
                    s.Reserve1 = string.Empty;
                    s.Reserve2 = string.Empty;
                    s.Reserve3 = string.Empty;
                    s.Reserve4 = string.Empty;
                    return s;
                }
            }

            /// <summary>
            /// Identical to Empty except that Error is OPERATEERROR_OK.
            /// </summary>
            public static AckUpdateTubeDispatchingInfo Success {
                get {
                    AckUpdateTubeDispatchingInfo s = new AckUpdateTubeDispatchingInfo();
                    s.Error = OperateError.OPERATEERROR_OK;
                    s.Reserve1 = string.Empty;
                    s.Reserve2 = string.Empty;
                    s.Reserve3 = string.Empty;
                    s.Reserve4 = string.Empty;
                    return s;
                }
            }

            public OperateError Error {
                get { return error; }
                set { error = value; }
            }

            public string Reserve1 {
                get { return GetString(reserve1); }
                set { reserve1 = GetBytes(value, 32); }
            }
            public string Reserve2 {
                get { return GetString(reserve2); }
                set { reserve2 = GetBytes(value, 32); }
            }
            public string Reserve3 {
                get { return GetString(reserve3); }
                set { reserve3 = GetBytes(value, 32); }
            }
            public string Reserve4 {
                get { return GetString(reserve4); }
                set { reserve4 = GetBytes(value, 32); }
            }
            public override string ToString() {
                return string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    "AckUpdateTubeDispatchingInfo(Error={0}, Reserve1={1}, Reserve2={2}, Reserve3={3}, Reserve4={4})",
                    Error, Reserve1, Reserve2, Reserve3, Reserve4);
            }
        }

        /// <summary>
        /// Contains only reserved 32-byte buffers, so the notification conveys its meaning through
        /// the callback being called rather than through data.
        /// </summary>
        public struct EvtAutoAuthorized{
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve1;                    /* 预留 */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve2;                    /* 预留 */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve3;                    /* 预留 */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve4;                    /* 预留 */
            public static EvtAutoAuthorized Empty {
                get {
                    EvtAutoAuthorized s = new EvtAutoAuthorized();
                    s.Reserve1 = string.Empty;
                    s.Reserve2 = string.Empty;
                    s.Reserve3 = string.Empty;
                    s.Reserve4 = string.Empty;
                    return s;
                }
            }

            public string Reserve1 {
                get { return GetString(reserve1); }
                set { reserve1 = GetBytes(value, 32); }
            }
            public string Reserve2 {
                get { return GetString(reserve2); }
                set { reserve2 = GetBytes(value, 32); }
            }
            public string Reserve3 {
                get { return GetString(reserve3); }
                set { reserve3 = GetBytes(value, 32); }
            }
            public string Reserve4 {
                get { return GetString(reserve4); }
                set { reserve4 = GetBytes(value, 32); }
            }
            public override string ToString() {
                return string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    "AutoExamChannelNativeMethods.EvtAutoAuthorized(Reserve1={0}, Reserve2={1}, Reserve3={2}, Reserve4={3})",
                    Reserve1, Reserve2, Reserve3, Reserve4);
            }
        }

        /// <summary>
        /// Adds a free-form 256-byte text to a tube identity; EvtCarrierUnmount holds up to twenty
        /// of these.
        /// </summary>
        public struct CommonTubeOpInfo
        {
            CommonTubeInfo tubeInfo;
            /// <summary>
            /// Its content depends on the caller, so nothing in this struct parses or checks it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256, ArraySubType = UnmanagedType.I1)]
            byte[] opInfo;      //操作信息，格式视不同页面而定，且每次不一定是相同的
            public static CommonTubeOpInfo Empty
            {
                get
                {
                    CommonTubeOpInfo s = new CommonTubeOpInfo();
                    s.TubeInfo = CommonTubeInfo.Empty;
                    s.OpInfo = string.Empty;
                    return s;
                }
            }

            public CommonTubeInfo TubeInfo
            {
                get { return tubeInfo; }
                set { tubeInfo = value; }
            }

            public string OpInfo
            {
                get { return GetString(opInfo); }
                set { opInfo = GetBytes(value, 256); }
            }

            public override string ToString()
            {
                return string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    "CommonTubeOpInfo(TubeInfo={0}, OpInfo={1})",
                    TubeInfo, OpInfo);
            }
        }

        /// <summary>
        /// 携带架状态异常提示信息的出架通知
        /// </summary>
        public struct EvtCarrierUnmount
        {
            /// <summary>
            /// Field order here defines the native layout: three text buffers, five integers, the
            /// tube array, then four reserved buffers.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40, ArraySubType = UnmanagedType.I1)]
            byte[] carrierIdentifier;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] carrierCode;   //样本架code
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] analyzeMode;
            [MarshalAs(UnmanagedType.I4)]
            int carrierNo; //样本架号
            [MarshalAs(UnmanagedType.I4)]
            CarrierObjective carrierObjective;    //样本架类型
            [MarshalAs(UnmanagedType.I4)]
            CarrierUnmountReason reason;   //出架原因
            [MarshalAs(UnmanagedType.I4)]
            int previousNormalCarrierId;
            /// <summary>
            /// Number of meaningful entries in tubeInfo; the TubeInfo setter does not update it, so
            /// SetCarrierUnmountTubeInfo sets both together.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            int tubeCount;
            /// <summary>
            /// Always marshals twenty CommonTubeOpInfo entries, with the tail padded by the setter.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_TUBENUM_IN_CARRIER)]
            CommonTubeOpInfo[] tubeInfo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve4;
            /// <summary>
            /// Passes a zero-length array to TubeInfo, which still stores twenty empty entries, and
            /// sets TubeCount to zero to match.
            /// </summary>
            public static EvtCarrierUnmount Empty
            {
                get
                {
                    EvtCarrierUnmount s = new EvtCarrierUnmount();
                    s.CarrierIdentifier = string.Empty;
                    s.CarrierCode = string.Empty;
                    s.AnalyzeMode = string.Empty;
                    s.CarrierNo = INVALID_RACKID;
                    s.CarrierObjective = CarrierObjective.CARRIER_OBJECTIVE_UNKNOWN;
                    s.Reason = CarrierUnmountReason.Carrier_UNMOUNT_REASON_OK;
                    s.PreviousNormalCarrierId = INVALID_RACKID;
                    s.TubeCount = 0;
                    // After this assignment TubeInfo.Length is 20, not 0, because the setter pads.
                    s.TubeInfo = new CommonTubeOpInfo[0];
                    s.Reserve1 = string.Empty;
                    s.Reserve2 = string.Empty;
                    s.Reserve3 = string.Empty;
                    s.Reserve4 = string.Empty;
                    return s;
                }
            }

            public string CarrierIdentifier
            {
                get { return GetString(carrierIdentifier); }
                set { carrierIdentifier = GetBytes(value, 40); }
            }

            public string CarrierCode
            {
                get { return GetString(carrierCode); }
                set { carrierCode = GetBytes(value, 32); }
            }

            public string AnalyzeMode
            {
                get { return GetString(analyzeMode); }
                set { analyzeMode = GetBytes(value, 32); }
            }

            public int CarrierNo
            {
                get { return carrierNo; }
                set { carrierNo = value; }
            }

            public CarrierObjective CarrierObjective
            {
                get { return carrierObjective; }
                set { carrierObjective = value; }
            }

            public CarrierUnmountReason Reason
            {
                get { return reason; }
                set { reason = value; }
            }
            public int PreviousNormalCarrierId
            {
                get { return previousNormalCarrierId; }
                set { previousNormalCarrierId = value; }
            }

            public int TubeCount
            {
                get { return tubeCount; }
                set { tubeCount = value; }
            }

            /// <summary>
            /// Stores a new padded array on each assignment; the getter returns that array itself.
            /// </summary>
            public CommonTubeOpInfo[] TubeInfo
            {
                get { return tubeInfo; }
                set
                {
                    // Select calls CommonTubeOpInfo.Empty once per slot, so each padding entry is
                    // built separately, unlike the Enumerable.Repeat setters elsewhere in this
                    // file.
                    var infos = Enumerable.Range(0, MAX_TUBENUM_IN_CARRIER).Select(i => CommonTubeOpInfo.Empty).ToArray();
                    // Copies value.Length entries, so more than twenty entries make Array.Copy
                    // throw ArgumentException and a null value throws ArgumentNullException;
                    // SetCarrierUnmountTubeInfo avoids both.
                    Array.Copy(value, infos, value.Length);
                    tubeInfo = infos;
                }
            }
            public string Reserve1
            {
                get { return GetString(reserve1); }
                set { reserve1 = GetBytes(value, 32); }
            }
            public string Reserve2
            {
                get { return GetString(reserve2); }
                set { reserve2 = GetBytes(value, 32); }
            }
            public string Reserve3
            {
                get { return GetString(reserve3); }
                set { reserve3 = GetBytes(value, 32); }
            }
            public string Reserve4
            {
                get { return GetString(reserve4); }
                set { reserve4 = GetBytes(value, 32); }
            }
            /// <summary>
            /// Writes TubeCount but not the tube entries themselves.
            /// </summary>
            public override string ToString()
            {
                return string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    "EvtCarrierUnmount(CarrierIdentifier={0}, CarrierCode={1}, AnalyzeMode={2}, CarrierNo={3}, CarrierObjective={4}, Reason={5}, PreviousNormalCarrierId={6}, TubeCount={7}, Reserve1={8}, Reserve2={9}, Reserve3={10}, Reserve4={11})",
                    CarrierIdentifier, CarrierCode, AnalyzeMode, CarrierNo, CarrierObjective, Reason, PreviousNormalCarrierId, TubeCount, Reserve1, Reserve2, Reserve3, Reserve4);
            }
        }


        /// <summary>
        /// Delivered by CallbackSampleCenterNotifyQueryCarrierOrders; the query type, carrier code
        /// and carrier number lead the layout, followed by the reserved buffers.
        /// </summary>
        public struct CmdQueryCarrierOrders
        {
            [MarshalAs(UnmanagedType.I4)]
            QueryOrderType queryOrderType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] carrierCode;
            [MarshalAs(UnmanagedType.I4)]
            int carrierNo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve4;

            /// <summary>
            /// Sets the query type to its invalid zero member and the carrier number to
            /// INVALID_RACKID, so an unfilled query names no carrier.
            /// </summary>
            public static CmdQueryCarrierOrders Empty
            {
                get
                {
                    CmdQueryCarrierOrders s = new CmdQueryCarrierOrders();
                    s.QueryOrderType = QueryOrderType.Query_IVANLID;
                    s.CarrierCode = string.Empty;
                    s.CarrierNo = INVALID_RACKID;
                    s.Reserve1 = string.Empty;
                    s.Reserve2 = string.Empty;
                    s.Reserve3 = string.Empty;
                    s.Reserve4 = string.Empty;
                    return s;
                }
            }

            public QueryOrderType QueryOrderType
            {
                get { return queryOrderType; }
                set { queryOrderType = value; }
            }

            public string CarrierCode
            {
                get { return GetString(carrierCode); }
                set { carrierCode = GetBytes(value, 32); }
            }

            public int CarrierNo
            {
                get { return carrierNo; }
                set { carrierNo = value; }
            }

            public string Reserve1
            {
                get { return GetString(reserve1); }
                set { reserve1 = GetBytes(value, 32); }
            }
            public string Reserve2
            {
                get { return GetString(reserve2); }
                set { reserve2 = GetBytes(value, 32); }
            }
            public string Reserve3
            {
                get { return GetString(reserve3); }
                set { reserve3 = GetBytes(value, 32); }
            }
            public string Reserve4
            {
                get { return GetString(reserve4); }
                set { reserve4 = GetBytes(value, 32); }
            }
            public override string ToString()
            {
                return string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    "CmdQueryCarrierOrders(QueryOrderType={0}, CarrierCode={1}, CarrierNo={2}, Reserve1={3}, Reserve2={4}, Reserve3={5}, Reserve4={6})",
                    QueryOrderType, CarrierCode, CarrierNo, Reserve1, Reserve2, Reserve3, Reserve4);
            }
        }

        /// <summary>
        /// Describes one order over a span of carriers given by start and stop numbers and codes,
        /// plus an analyze mode; AckQueryCarrierOrders carries up to 100 of them.
        /// </summary>
        public struct CarrierOrder
        {
            [MarshalAs(UnmanagedType.I4)]
            int startCarrierNo;
            [MarshalAs(UnmanagedType.I4)]
            int stopCarrierNo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] startCarrierCode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] stopCarrierCode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] analyzeMode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve4;

            /// <summary>
            /// Both carrier numbers default to INVALID_RACKID; this value also fills unused order
            /// slots in AckQueryCarrierOrders.
            /// </summary>
            public static CarrierOrder Empty
            {
                get
                {
                    CarrierOrder s = new CarrierOrder();
                    s.StartCarrierNo = INVALID_RACKID;
                    s.StopCarrierNo = INVALID_RACKID;
                    s.StartCarrierCode = string.Empty;
                    s.StopCarrierCode = string.Empty;
                    s.AnalyzeMode = string.Empty;
                    s.Reserve1 = string.Empty;
                    s.Reserve2 = string.Empty;
                    s.Reserve3 = string.Empty;
                    s.Reserve4 = string.Empty;
                    return s;
                }
            }

            public int StartCarrierNo
            {
                get { return startCarrierNo; }
                set { startCarrierNo = value; }
            }

            public int StopCarrierNo
            {
                get { return stopCarrierNo; }
                set { stopCarrierNo = value; }
            }

            public string StartCarrierCode
            {
                get { return GetString(startCarrierCode); }
                set { startCarrierCode = GetBytes(value, 32); }
            }

            public string StopCarrierCode
            {
                get { return GetString(stopCarrierCode); }
                set { stopCarrierCode = GetBytes(value, 32); }
            }
            public string AnalyzeMode
            {
                get { return GetString(analyzeMode); }
                set { analyzeMode = GetBytes(value, 32); }
            }
            public string Reserve1
            {
                get { return GetString(reserve1); }
                set { reserve1 = GetBytes(value, 32); }
            }
            public string Reserve2
            {
                get { return GetString(reserve2); }
                set { reserve2 = GetBytes(value, 32); }
            }
            public string Reserve3
            {
                get { return GetString(reserve3); }
                set { reserve3 = GetBytes(value, 32); }
            }
            public string Reserve4
            {
                get { return GetString(reserve4); }
                set { reserve4 = GetBytes(value, 32); }
            }

            public override string ToString()
            {
                return string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    "CarrierOrder(StartCarrierNo={0}, StopCarrierNo={1}, StartCarrierCode={2}, StopCarrierCode={3}, AnalyzeMode={4}, Reserve1={5}, Reserve2={6}, Reserve3={7}, Reserve4={8})",
                    StartCarrierNo, StopCarrierNo, StartCarrierCode, StopCarrierCode, AnalyzeMode, Reserve1, Reserve2, Reserve3, Reserve4);
            }
        }

        /// <summary>
        /// Answer to a carrier order query; ValidCount says how many leading entries of Orders are
        /// real, and the setter does not maintain it.
        /// </summary>
        public struct AckQueryCarrierOrders
        {
            [MarshalAs(UnmanagedType.I4)]
            int validCount;
            /// <summary>
            /// Always marshals 100 CarrierOrder entries, so the reply has the same size however few
            /// orders it holds.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CARRIER_COUNT)]
            CarrierOrder[] orders;
            public static AckQueryCarrierOrders Empty
            {
                get
                {
                    AckQueryCarrierOrders s = new AckQueryCarrierOrders();
                    s.ValidCount = 0;
                    s.Orders = new CarrierOrder[0];
                    return s;
                }
            }

            public int ValidCount
            {
                get { return validCount; }
                set { validCount = value; }
            }

            public CarrierOrder[] Orders
            {
                get { return orders; }
                set
                {
                    // Builds all 100 padding entries by calling CarrierOrder.Empty once per slot.
                    var infos = Enumerable.Range(0, MAX_CARRIER_COUNT).Select(i => CarrierOrder.Empty).ToArray();
                    // Copies value.Length entries; passing more than 100 makes Array.Copy throw,
                    // and passing null throws ArgumentNullException. Example: 4 orders fill slots
                    // 0–3, slots 4–99 stay empty, and ValidCount should be set to 4 separately.
                    Array.Copy(value, infos, value.Length);
                    orders = infos;
                }
            }

            /// <summary>
            /// Reports only the count, not the orders.
            /// </summary>
            public override string ToString()
            {
                return string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    "AckQueryCarrierOrders(validCount={0})",
                    validCount);
            }
        }
        /// <summary>
        /// Lists up to twenty tube identities; tubeCount gives how many are real and is set
        /// separately from TubeInfos.
        /// </summary>
        public struct CmdQueryCarrierDispatchingInfo
        {
            [MarshalAs(UnmanagedType.I4)]
            int tubeCount;
            /// <summary>
            /// Always marshals twenty CommonTubeInfo entries, padded by the setter below.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_TUBENUM_IN_CARRIER)]
            CommonTubeInfo[] tubeInfos;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve4;

            public static CmdQueryCarrierDispatchingInfo Empty
            {
                get
                {
                    CmdQueryCarrierDispatchingInfo s = new CmdQueryCarrierDispatchingInfo();
                    s.TubeCount = 0;
                    s.TubeInfos = new CommonTubeInfo[0];
                    s.Reserve1 = string.Empty;
                    s.Reserve2 = string.Empty;
                    s.Reserve3 = string.Empty;
                    s.Reserve4 = string.Empty;
                    return s;
                }
            }

            public int TubeCount
            {
                get { return tubeCount; }
                set { tubeCount = value; }
            }

            public CommonTubeInfo[] TubeInfos
            {
                get { return tubeInfos; }
                set
                {
                    // Pads to twenty entries built from CommonTubeInfo.Empty; an input longer than
                    // twenty or null makes the following copy throw.
                    var infos = Enumerable.Range(0, MAX_TUBENUM_IN_CARRIER).Select(i => CommonTubeInfo.Empty).ToArray();
                    Array.Copy(value, infos, value.Length);
                    tubeInfos = infos;
                }
            }

            public string Reserve1
            {
                get { return GetString(reserve1); }
                set { reserve1 = GetBytes(value, 32); }
            }
            public string Reserve2
            {
                get { return GetString(reserve2); }
                set { reserve2 = GetBytes(value, 32); }
            }
            public string Reserve3
            {
                get { return GetString(reserve3); }
                set { reserve3 = GetBytes(value, 32); }
            }
            public string Reserve4
            {
                get { return GetString(reserve4); }
                set { reserve4 = GetBytes(value, 32); }
            }
            public override string ToString()
            {
                return string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    "CmdQueryDispatchingInfo(TubeCount={0}, Reserve1={1}, Reserve2={2}, Reserve3={3}, Reserve4={4})",
                    TubeCount, Reserve1, Reserve2, Reserve3, Reserve4);
            }
        }
        /// <summary>
        /// Reply carrying a status and up to twenty tube dispatch entries; TubeCount must be set to
        /// match the entries supplied.
        /// </summary>
        public struct AckQueryCarrierDispatchingInfo
        {

            /// <summary>
            /// CommonValue marshals as a 4-byte integer; Empty sets it to COMMONVALUE_FAIL so an
            /// unfilled reply reports failure.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            CommonValue st;
            [MarshalAs(UnmanagedType.I4)]
            int tubeCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_TUBENUM_IN_CARRIER)]
            TubeDispatchingInfo[] tubeDispatchingInfos;

            public static AckQueryCarrierDispatchingInfo Empty
            {
                get
                {
                    AckQueryCarrierDispatchingInfo s = new AckQueryCarrierDispatchingInfo();
                    s.St = CommonValue.COMMONVALUE_FAIL;
                    s.TubeCount = 0;
                    s.TubeDispatchingInfos = new TubeDispatchingInfo[0];
                    return s;
                }
            }

            public CommonValue St
            {
                get { return st; }
                set { st = value; }
            }

            public int TubeCount
            {
                get { return tubeCount; }
                set { tubeCount = value; }
            }

            public TubeDispatchingInfo[] TubeDispatchingInfos
            {
                get { return tubeDispatchingInfos; }
                set
                {
                    // Pads to twenty entries built from TubeDispatchingInfo.Empty, so each padding
                    // entry has its own 32-byte buffers; more than twenty inputs make the copy
                    // throw.
                    var infos = Enumerable.Range(0, MAX_TUBENUM_IN_CARRIER).Select(i => TubeDispatchingInfo.Empty).ToArray();
                    Array.Copy(value, infos, value.Length);
                    tubeDispatchingInfos = infos;
                }
            }

            public override string ToString()
            {
                return string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    "AckQueryCarrierDispatchingInfo(St={0}, TubeCount={1})",
                    St, TubeCount);
            }
        }

        /// <summary>
        /// One condition of a special carrier order. By the declared sizes it marshals to 64 + 4 ×
        /// 32 = 192 bytes.
        /// </summary>
        public struct SpecialCarrierDispatchCondition
        {
            /// <summary>
            /// The Serialno setter passes the same 64 to GetBytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.I1)]
            byte[] serialNo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve4;

            public static SpecialCarrierDispatchCondition Empty
            {
                get
                {
                    SpecialCarrierDispatchCondition s = new SpecialCarrierDispatchCondition();
                    s.Serialno = string.Empty;
                    s.Reserve1 = string.Empty;
                    s.Reserve2 = string.Empty;
                    s.Reserve3 = string.Empty;
                    s.Reserve4 = string.Empty;
                    return s;
                }
            }

            public string Serialno
            {
                get { return GetString(serialNo); }
                set { serialNo = GetBytes(value, 64); }
            }

            public string Reserve1
            {
                get { return GetString(reserve1); }
                set { reserve1 = GetBytes(value, 32); }
            }
            public string Reserve2
            {
                get { return GetString(reserve2); }
                set { reserve2 = GetBytes(value, 32); }
            }
            public string Reserve3
            {
                get { return GetString(reserve3); }
                set { reserve3 = GetBytes(value, 32); }
            }
            public string Reserve4
            {
                get { return GetString(reserve4); }
                set { reserve4 = GetBytes(value, 32); }
            }
            public override string ToString()
            {
                return string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    "SpecialCarrierDispatchCondition(SerialNo={0})",
                    Serialno);
            }
        }

        /// <summary>
        /// One special carrier order: carrier number, sub-type, dispatch mode, the count of valid
        /// conditions, then a fixed block of twenty conditions.
        /// </summary>
        public struct SyncSpecialCarrierOrder
        {
            [MarshalAs(UnmanagedType.I4)]
            int carrierNo;
            [MarshalAs(UnmanagedType.I4)]
            RackSubType rackSubType;
            [MarshalAs(UnmanagedType.I4)]
            TraversalDispatchMode dispathcMode;
            /// <summary>
            /// Number of leading meaningful entries in conditions; the Conditions setter neither
            /// reads nor updates it.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            int validConditionCount;
             /// <summary>
             /// Always marshals twenty conditions, so each order takes the same space whatever its
             /// count.
             /// </summary>
             [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CONDITION_COUNT_PER_ORDER)]
            SpecialCarrierDispatchCondition[] conditions;
             [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve1;
             [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve2;
             [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve3;
             [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32, ArraySubType = UnmanagedType.I1)]
            byte[] reserve4;

             /// <summary>
             /// Leaves ValidConditionCount at zero and still yields twenty padded conditions,
             /// because the setter pads the zero-length input.
             /// </summary>
             public static SyncSpecialCarrierOrder Empty
             {
                 get
                 {
                     SyncSpecialCarrierOrder s = new SyncSpecialCarrierOrder();
                     s.CarrierNo = INVALID_RACKID;
                     s.RackSubType = RackSubType.Consistency;
                     s.DispatchMode = TraversalDispatchMode.SpecifiedInstruments;
                     s.ValidConditionCount = 0;
                     s.Conditions = new SpecialCarrierDispatchCondition[0];
                     s.Reserve1 = string.Empty;
                     s.Reserve2 = string.Empty;
                     s.Reserve3 = string.Empty;
                     s.Reserve4 = string.Empty;
                     return s;
                 }
             }

             public int CarrierNo
             {
                 get { return carrierNo; }
                 set { carrierNo = value; }
             }

             public RackSubType RackSubType
             {
                 get { return rackSubType; }
                 set { rackSubType = value; }
             }

             public TraversalDispatchMode DispatchMode
             {
                 get { return dispathcMode; }
                 set { dispathcMode = value; }
             }

             public int ValidConditionCount
             {
                 get { return validConditionCount; }
                 set { validConditionCount = value; }
             }

             public SpecialCarrierDispatchCondition[] Conditions
             {
                 get { return conditions; }
                 set
                 {
                     // Enumerable.Repeat evaluates SpecialCarrierDispatchCondition.Empty once, so
                     // every padding slot starts as a copy of that single value.
                     conditions = Enumerable.ToArray(Enumerable.Repeat(SpecialCarrierDispatchCondition.Empty, MAX_CONDITION_COUNT_PER_ORDER));
                     // Copies value.Length entries, so more than twenty conditions make Array.Copy
                     // throw ArgumentException, and null throws ArgumentNullException.
                     Array.Copy(value, conditions, value.Length);
                 }
             }

             public string Reserve1
             {
                 get { return GetString(reserve1); }
                 set { reserve1 = GetBytes(value, 32); }
             }
             public string Reserve2
             {
                 get { return GetString(reserve2); }
                 set { reserve2 = GetBytes(value, 32); }
             }
             public string Reserve3
             {
                 get { return GetString(reserve3); }
                 set { reserve3 = GetBytes(value, 32); }
             }
             public string Reserve4
             {
                 get { return GetString(reserve4); }
                 set { reserve4 = GetBytes(value, 32); }
             }
             public override string ToString()
             {
                 return string.Format(
                     System.Globalization.CultureInfo.CurrentCulture,
                     "SyncSpecialCarrierOrder(CarrierNo={0}, RackSubType={1}, DispatchMode={2}, ValidConditionCount={3}, Conditions={4})",
                     CarrierNo, RackSubType, DispatchMode, ValidConditionCount, Conditions);
             }

        }

        /// <summary>
        /// Carried by CallbackAutoExamSystemNotifySyncSpecialCarrierOrder; ValidCount tells how
        /// many leading orders are real.
        /// </summary>
        public struct EvtSyncSpecialCarrierOrder
        {
            [MarshalAs(UnmanagedType.I4)]
            int validCount;
            /// <summary>
            /// Always marshals fifty orders of twenty conditions each, so the event has a fixed
            /// size of about 199 KB by the declared sizes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SPECIAL_CARRIER_ORDER_COUNT)]
            SyncSpecialCarrierOrder[] orders;
            /// <summary>
            /// The Orders setter fills all fifty slots with copies of
            /// SyncSpecialCarrierOrder.Empty, each already padded to twenty conditions.
            /// </summary>
            public static EvtSyncSpecialCarrierOrder Empty
            {
                get
                {
                    EvtSyncSpecialCarrierOrder s = new EvtSyncSpecialCarrierOrder();
                    s.ValidCount = 0;
                    s.Orders = new SyncSpecialCarrierOrder[0];
                    return s;
                }
            }

            public int ValidCount
            {
                get { return validCount; }
                set { validCount = value; }
            }

            public SyncSpecialCarrierOrder[] Orders
            {
                get { return orders; }
                set
                {
                    // The single SyncSpecialCarrierOrder.Empty value copied into every slot is
                    // itself built with padded arrays, so nested conditions have their declared
                    // lengths.
                    orders = Enumerable.ToArray(Enumerable.Repeat(SyncSpecialCarrierOrder.Empty, MAX_SPECIAL_CARRIER_ORDER_COUNT));
                    Array.Copy(value, orders, value.Length);
                }
            }

            public override string ToString()
            {
                return string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    "SyncSpecialCarrierOrder(ValidCount={0}, Orders={1})",
                    ValidCount, Orders);
            }
        }
		#endregion

        #region Auto Check Methods

        /// <summary>
        /// Fills a carrier unmount event's tube list and count together, so the count never exceeds
        /// the stored entries. The event is passed by ref because it is a struct: without ref, the
        /// changes would land on a copy.
        /// </summary>
        public static void SetCarrierUnmountTubeInfo(ref EvtCarrierUnmount evt, CommonTubeOpInfo[] tubeOpInfo) {
            // A null input is treated as no tubes; passed on unchanged, it would make the TubeInfo
            // setter's Array.Copy throw.
            if (tubeOpInfo == null) {
                tubeOpInfo = new CommonTubeOpInfo[0];
            }
            // Caps the count at twenty so the setter's copy cannot overflow. Example: 25 infos
            // give count 20 and the last five are dropped; 3 infos give count 3.
            var count = Math.Min(tubeOpInfo.Length, MAX_TUBENUM_IN_CARRIER);
            var infos = new CommonTubeOpInfo[count];
            // Copies into a new array of exactly count elements, which leaves the caller's array
            // untouched and lets the setter copy its full length.
            Array.Copy(tubeOpInfo, 0, infos, 0, count);
            // The setter pads this array to twenty entries, so with three inputs slots 3–19 hold
            // CommonTubeOpInfo.Empty.
            evt.TubeInfo = infos;
            // Records the clamped count rather than the input length, so TubeCount matches what
            // was actually stored.
            evt.TubeCount = count;
    }

        #endregion
    }
}
