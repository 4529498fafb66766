/*
 * Connects a native data-transfer channel for hematology instruments to .NET events and reply
 * methods. Open loads the native library and starts tracing, then hands the IP, instrument type
 * and port to the base class as an object array. CreateHandle opens the channel through the
 * abstract DataCenterOpen and registers the delegate fields as native result callbacks. It then
 * starts a receiver thread whose ReceiveLoop fetches notifications and sends each one by event
 * type to an On... handler, which marshals the payload and raises a public event. Consumers answer
 * through the public Reply... and command methods. Each of these borrows the current handle, calls
 * an abstract native wrapper, counts a return of 1 as success, and logs failures or slow calls.
 * OnClosing sets the exit signal, wakes the native queue and joins the receiver thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Libcommport
{
    /// <summary>
    /// Abstract base for one instrument channel. Subclasses supply every native entry point: open,
    /// close, register, fetch, release, reply and query. This class owns the receiver thread, the
    /// callback delegates, the list of confirmed serial numbers and the timing and failure logging
    /// that wraps every call. Handle lifetime comes from CommportHandleBase through the overrides
    /// CreateHandle, DestroyHandle, OnClosing and GetUseHandleAccessor.
    /// </summary>
    public abstract class DataCenterHandle : CommportHandleBase
    {
        /// <summary>
        /// The base implementation always answers false. Subclasses may override it to report a
        /// different capability.
        /// </summary>
        public virtual Boolean AckWithInnerID
        {
            get { return false; }
        }

        /// <summary>
        /// Created by CreateHandle just before the receiver thread starts, set by OnClosing, and
        /// polled by ReceiveLoop on every pass. The field is null whenever no receiver thread
        /// exists, and OnClosing clears it only after the thread has been joined.
        /// </summary>
        private ManualResetEvent receiverExitSignal = null;
        /// <summary>
        /// A non-null value means a receiver loop is running for the open channel. CreateHandle
        /// refuses to open a second channel while it is set.
        /// </summary>
        private Thread receiver = null;
        /// <summary>
        /// Serial numbers reported through HandleConfirmIvdSerialno. Entries are added without
        /// duplicates and only while holding the monitor on this instance. This class never removes
        /// an entry.
        /// </summary>
        private List<String> activeIvds = new List<String>();
        /// <summary>
        /// Set by SetInstrumentSerlNo. HandleConfirmIvdSerialno writes it back to the native side
        /// when that side asks for it with the "get" marker.
        /// </summary>
        private String serialNo = null;
        /// <summary>
        /// Read by LoadCommLib and passed to SetDllName. It must be assigned before Open, because
        /// every load builds a new native-methods object from the current value.
        /// </summary>
        private String dllName = null;
        /// <summary>
        /// Every callback delegate lives in an instance field for as long as the object does. This
        /// keeps the garbage collector from reclaiming a delegate while native code still holds the
        /// function pointer made from it during registration. Passing a freshly created delegate to
        /// a register call would leave no managed reference to it.
        /// </summary>
        private DataTransNativeMethods.CallbackDataCenterNotifyCtrArrived callbackCtrArrived = null;
        private DataTransNativeMethods.CallbackDataCenterNotifyQCRArrived callbackQcrArrived = null;
        private DataTransNativeMethods.CallbackDataCenterNotifyCRPArrived callbackCrpArrived = null;
        private DataTransNativeMethods.CallbackDataCenterNotifyCRPQCRArrived callbackCrpqcrArrived = null;
        //R4新增通用回调
        private DataTransNativeMethods.CallbackDataCenterNotifyCommonCtrArrived callbackCommonCtrArrived = null;
        /// <summary>
        /// Unlike the earlier result callbacks, the common CTR and QCR callbacks receive the
        /// payload as a raw IntPtr. Their handlers marshal it themselves.
        /// </summary>
        private DataTransNativeMethods.CallbackDataCenterNotifyCommonQcrArrived callbackCommonQcrArrived = null;
        /// <summary>
        /// The A1C callback receives its payload as a ref struct, in the same way as the CTR, QCR
        /// and CRP callbacks.
        /// </summary>
        private DataTransNativeMethods.CallbackDataCenterNotifyA1CCtrArrived callbackA1cArrived = null;

        /// <summary>
        /// Passed to DataCenterOpen rather than to a register call, so native code can ask to
        /// confirm a serial number while the channel is being opened.
        /// </summary>
        private CommportGenericNativeDefine.CallbackConfirmIvdSerialno callbackConfirmIvdSerialno = null;

        /// <summary>
        /// Returns a new list copied under the same monitor that HandleConfirmIvdSerialno uses to
        /// add entries. Callers can enumerate the copy while native callbacks keep adding serial
        /// numbers, but later additions never show up in a copy already returned.
        /// </summary>
        public List<String> ActiveIvds
        {
            get
            {
                var isValueLocked = false;
                try
                {
                    // The ref-flag overload of Monitor.Enter records whether the lock was really
                    // taken. The finally block therefore calls Monitor.Exit only for a lock this
                    // thread owns, even if an exception interrupts the enter.
                    Monitor.Enter(this, ref isValueLocked);
                    return new List<String>(this.activeIvds);
                }
                finally
                {
                    if (isValueLocked)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }

        public String DllName
        {
            get { return this.dllName; }
            set { this.dllName = value; }
        }


        /// <summary>
        /// All seven result callbacks and the serial-confirmation callback are bound here, once per
        /// instance. CreateHandle later registers these same objects, so each delegate stays
        /// reachable for the lifetime of the handle.
        /// </summary>
        public DataCenterHandle()
        {
            this.callbackCtrArrived = new DataTransNativeMethods.CallbackDataCenterNotifyCtrArrived(this.HandleCtrArrivedUnsafe);
            this.callbackQcrArrived = new DataTransNativeMethods.CallbackDataCenterNotifyQCRArrived(this.HandleQcrArrivedUnsafe);
            this.callbackCrpArrived = new DataTransNativeMethods.CallbackDataCenterNotifyCRPArrived(this.HandleCrpArrivedUnsafe);
            this.callbackCrpqcrArrived = new DataTransNativeMethods.CallbackDataCenterNotifyCRPQCRArrived(this.HandleCrpQcrArrivedUnsafe);

            this.callbackCommonCtrArrived = new DataTransNativeMethods.CallbackDataCenterNotifyCommonCtrArrived(this.HandleCommonCtrArrivedUnSafe);
            this.callbackCommonQcrArrived = new DataTransNativeMethods.CallbackDataCenterNotifyCommonQcrArrived(this.HandleCommonQcrArrivedUnSafe);
            this.callbackA1cArrived = new DataTransNativeMethods.CallbackDataCenterNotifyA1CCtrArrived(this.HandleA1cArrivedUnSafe);

            this.callbackConfirmIvdSerialno = new CommportGenericNativeDefine.CallbackConfirmIvdSerialno(this.HandleConfirmIvdSerialno);
        }

        /// <summary>
        /// The finalizer calls Dispose with false, following the usual disposing pattern, so
        /// cleanup defined in the base class can still run when a caller forgets to dispose.
        /// </summary>
        ~DataCenterHandle()
        {
            this.Dispose(false);
        }

        #region 接口
        /// <summary>
        /// Replaced by a new instance on every LoadCommLib call. Open uses it to start native
        /// tracing and DestroyHandle uses it to end tracing, so it must be loaded before either of
        /// those runs.
        /// </summary>
        protected NewDataTransNativeMethods NewDataTransNativeMethods;//新接口对象

        /// <summary>
        /// Raised for plain, asynchronous and common worksheet queries from the instrument. A
        /// subscriber answers by calling ReplyWorkSheet with the request it was given. When nobody
        /// subscribes, the plain and common handlers send a failure reply themselves.
        /// </summary>
        public event EventHandler<DataCenterHandleQueryWorkSheetEventArgs> QueryWorkSheet;
        /// <summary>
        /// Raised for multi-worksheet queries. The subscriber answers through ReplyWorkSheetMulti.
        /// Without a subscriber, a failure acknowledgement is sent automatically.
        /// </summary>
        public event EventHandler<DataCenterHandleQueryWorkSheetMultiEventArgs> QueryWorkSheetMulti;
        public event EventHandler<DataCenterHandleNotifyWorkSheetChangeEventArgs> WorkSheetStateChange;

        /// <summary>
        /// The events whose names end in Unsafe are raised from inside native callbacks, not from
        /// the ReceiveLoop dispatch. Subscribers therefore run on whatever thread the native
        /// library uses for those callbacks.
        /// </summary>
        public event EventHandler<DataCenterHandleBloodCtrArrivedEventArgs> BloodCtrArrivedUnsafe;
        public event EventHandler<DataCenterHandleBloodQcrArrivedEventArgs> BloodQcrArrivedUnsafe;
        public event EventHandler<DataCenterHandleBloodQcSingleSetArrivedEventArgs> QCSingleSetArrivedUnsafe;
        public event EventHandler<DataCenterHandleCrpQcrArrivedEventArgs> CrpQcrArrivedUnsafe;
        /// <summary>
        /// Raised with the marshalled parameter-result command. The subscriber replies through
        /// ReplyQueryParamResult.
        /// </summary>
        public event EventHandler<QueryParamResultEventArgs> QueryParamResult;
        public event EventHandler<DataCenterHandleBloodCRPArrivedEventArgs> BloodCRPArrivedUnsafe;
        public event EventHandler<DataCenterHandleStartCountingEventArgs> StartCounting;
        public event EventHandler<DataCenterHandleSmearResultArrivedEventArgs> SmearResultArrived;
        public event EventHandler<DataCenterHandleCurrentParamUnitArrivedEventArgs> CurrentParamUnitArrived;

        /// <summary>
        /// Raised from the raw-pointer common callbacks after the payload has been marshalled into
        /// a managed struct.
        /// </summary>
        public event EventHandler<DataCenterHandleCommonCtrArrivedEventArgs> CommonCtrArrivedUnsafe;
        public event EventHandler<DataCenterHandleCommonQcrArrivedEventArgs> CommonQcrArrivedUnsafe;

        /// <summary>
        /// Subscribers set SerialnoValid on the event args to accept or reject an instrument. The
        /// native side receives 1 for accept and 0 for reject.
        /// </summary>
        public event EventHandler<DataCenterHandleConfirmIvdSerialnoEventArgs> ConfirmIvdSerialno;
        public event EventHandler<DataCenterHandleBloodA1cArrivedEventArgs> BloodA1cArrivedUnsafe;
        public event EventHandler<DataCenterHandleA1cIvdCapabilityArrivedEventArgs> A1cIvdCapabilityArrived;
        #endregion

        /// <summary>
        /// An empty or null IP throws before anything else happens. If the library fails to load,
        /// the method returns false without starting tracing. The order matters: LoadCommLib
        /// creates the object on which DataCenterInitializeTrace is called. Type and port are boxed
        /// into the argument array that the base Open overload receives.
        /// </summary>
        public Boolean Open(String ivdIP, CommportGenericNativeDefine.IvdType ivdType, Int32 port)
        {
            if (String.IsNullOrEmpty(ivdIP))
            {
                throw new ArgumentNullException("ivdIP");
            }

            if (!LoadCommLib())
            {
                return false;
            }

           NewDataTransNativeMethods.DataCenterInitializeTrace();//初始化log

            return this.Open(new Object[] { ivdIP, ivdType, port });
        }

        /// <summary>
        /// Builds a new native-methods object every time it is called, so a later call picks up any
        /// change to DllName. The result is whatever LoadDllFunctions reports. On false, Open stops
        /// before touching the channel.
        /// </summary>
        public Boolean LoadCommLib()
        {
            NewDataTransNativeMethods = new NewDataTransNativeMethods();
            NewDataTransNativeMethods.SetDllName(this.DllName);
            return NewDataTransNativeMethods.LoadDllFunctions();
        }

        /// <summary>
        /// Stores the value returned to native code when it queries this instance's own serial
        /// number. The store is not locked.
        /// </summary>
        public void SetInstrumentSerlNo(String serlNo)
        {
            this.serialNo = serlNo;
        }

        /// <summary>
        /// Sends the subscriber's worksheet answer in one of three native formats, chosen by the
        /// request's flags. IsCommon is checked first, then IsAsync, and otherwise the plain
        /// acknowledgement is used. The request builders in this class pass the flag pairs
        /// (false,false), (false,true) and (true,false). Only a native result of exactly 1 returns
        /// true.
        /// </summary>
        public Boolean ReplyWorkSheet(DataCenterHandleQueryWorkSheetRequest request, DataCenterHandleWorkSheetResponse response)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            if (response == null)
            {
                throw new ArgumentNullException("response");
            }
            #region 记录日志
            var watch = new Stopwatch();
            
            // Stays zero if the accessor is null. In that case the native reply still runs with a
            // zero handle, and the zero shows up in the failure log.
            var currentHandle = IntPtr.Zero;
            var replyRes = 0;
            var isSuccess = false;
            #endregion
            try
            {
                watch.Start();
                // The accessor holds the current handle for the length of the native call and is
                // disposed when the block exits, including early returns.
                using (var accessor = this.GetUseHandleAccessor())
                {
                    currentHandle = null == accessor ? IntPtr.Zero : accessor.Handle;
                    // A request flagged both common and async still takes the common path, because
                    // IsCommon is tested first.
                    if (request.IsCommon)
                    {
                        DataTransNativeMethods.AckCommonQueryworksheet ack = ToAckCommonQueryWorkSheet(response);
                        replyRes = this.DataCenterReplyCommonWorklist(currentHandle, ref ack);
                    }
                    else if (request.IsAsync)
                    {
                        DataTransNativeMethods.EvtQueryWorkSheet evt = ToEvtQueryWorkSheet(response);
                        replyRes = this.DataCenterAsyncReplyQueryWorklist(currentHandle, ref evt);
                    }
                    else
                    {
                        DataTransNativeMethods.AckQueryworksheet ack = ToAckQueryWorkSheet(response);
                        replyRes = this.DataCenterReplyQueryWorklist(currentHandle, ref ack);
                    }

                    // Any result other than 1, including 0 or a negative code, leaves isSuccess
                    // false, so the finally block logs the call.
                    var isOk = (replyRes == 1);

                    if (!isOk)
                    {
                        return false;
                    }

                    isSuccess = true;
                    return true;
                }// using
            }
            finally
            {
                // Runs on success, on failure and when an exception escapes. With an exception,
                // isSuccess is still false, so the call is logged before the exception continues
                // upward. A successful call is logged too if it took LongTimeHandleThreshold
                // milliseconds or more. For example, a result of 1 that arrives after the
                // threshold returns true but logs with unexpected set to true.
                watch.Stop();

                var usedTime = watch.ElapsedMilliseconds;
                var unexpected = usedTime >= CommportHandleConst.LongTimeHandleThreshold;

                if (!isSuccess || unexpected)
                {
                   GenericLogger<TraceLogger>.RecordInfo(
                        "{0}:fail or unexpected, request is {1}, response is {2}, currentHandle is {3}, replyRes is {4}, isSuccess is {5}, usedTime is {6}, unexpected is {7}.",
                        "DataCenterHandle.ReplyWorkSheet",
                        request,
                        response,
                        currentHandle,
                        replyRes,
                        isSuccess,
                        usedTime,
                        unexpected);
                }
            }// finally
        }
        
        /// <summary>
        /// The response's AckInfo.St picks the native call: COMMONVALUE_YES goes to
        /// DataCenterReplyCommonWorklistMulti and any other value goes to
        /// DataCenterReplyCommonWorklistMultiData. The native function receives the local ack by
        /// reference. Success, timing and logging follow the same rules as ReplyWorkSheet.
        /// </summary>
        public Boolean ReplyWorkSheetMulti(DataCenterHandleQueryWorkSheetMultiRequest request,
            DataCenterHandleWorkSheetMultiResponse response)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            if (response == null)
            {
                throw new ArgumentNullException("response");
            }
            #region 记录日志
            var watch = new Stopwatch();


            var currentHandle = IntPtr.Zero;
            var replyRes = 0;
            var isSuccess = false;
            #endregion
            try
            {
                watch.Start();
                using (var accessor = this.GetUseHandleAccessor())
                {
                    currentHandle = null == accessor ? IntPtr.Zero : accessor.Handle;
                    // The native call receives this local variable by reference, and the branch
                    // test reads AckInfo.St from the response.
                    var ack = response.AckInfo;
                    if (response.AckInfo.St == CommportGenericNativeDefine.CommonValue.COMMONVALUE_YES)
                    {
                        replyRes = this.DataCenterReplyCommonWorklistMulti(currentHandle, ref ack);
                    }
                    else
                    {
                        replyRes = this.DataCenterReplyCommonWorklistMultiData(currentHandle, ref ack);
                    }

                    var isOk = (replyRes == 1);

                    if (!isOk)
                    {
                        return false;
                    }

                    isSuccess = true;
                    return true;
                }// using
            }
            finally
            {
                watch.Stop();

                var usedTime = watch.ElapsedMilliseconds;
                var unexpected = usedTime >= CommportHandleConst.LongTimeHandleThreshold;

                if (!isSuccess || unexpected)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "{0}:fail or unexpected, request is {1}, response is {2}, currentHandle is {3}, replyRes is {4}, isSuccess is {5}, usedTime is {6}, unexpected is {7}.",
                        "DataCenterHandle.ReplyWorkSheet",
                        request,
                        response,
                        currentHandle,
                        replyRes,
                        isSuccess,
                        usedTime,
                        unexpected);
                }
            }// finally
        }

        /// <summary>
        /// Forwards the subscriber's parameter-query answer. The ack is a value parameter, so no
        /// null check is needed. The result is true only when the native call returns 1, and
        /// failures or slow calls are logged with the ack contents.
        /// </summary>
        public Boolean ReplyQueryParamResult(DataTransNativeMethods.AckQueryparam ack)
        {
            #region 记录日志
            var watch = new Stopwatch();
           
            var currentHandle = IntPtr.Zero;
            var replyRes = 0;
            var isSuccess = false;
            #endregion
            try
            {
                watch.Start();
                using (var accessor = this.GetUseHandleAccessor())
                {
                    currentHandle = null == accessor ? IntPtr.Zero : accessor.Handle;
                    replyRes = this.DataCenterReplyQueryParamResult(currentHandle, ref ack);
                    isSuccess = (replyRes == 1);

                    return isSuccess;
                }// using
            }
            finally
            {
                watch.Stop();

                var usedTime = watch.ElapsedMilliseconds;
                var unexpected = usedTime >= CommportHandleConst.LongTimeHandleThreshold;

                if (!isSuccess || unexpected)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "{0}:fail or unexpected, ack is {1}, currentHandle is {2}, replyRes is {3}, isSuccess is {4}, usedTime is {5}, unexpected is {6}.",
                        "DataCenterHandle.ReplyQueryParamResult",
                        ack,
                        currentHandle,
                        replyRes,
                        isSuccess,
                        usedTime,
                        unexpected);
                }
            }//finally
        }

        /// <summary>
        /// Success needs two conditions: the native call must return 1, and the acknowledgement it
        /// fills must carry COMMONVALUE_OK. The ack starts as AckCommon.Empty, so if the call never
        /// writes it, the status check sees the empty value.
        /// </summary>
        public Boolean UpdateQCLJSingalSet(DataTransNativeMethods.CmdSetQcLjSingleFile cmd)
        {
            #region 记录日志
            var watch = new Stopwatch();


            var currentHandle = IntPtr.Zero;
            var updateRes = 0;
            var ack = CommportGenericNativeDefine.AckCommon.Empty;
            var isSuccess = false;
            #endregion
            try
            {
                watch.Start();

                using (var accessor = this.GetUseHandleAccessor())
                {
                    currentHandle = null == accessor ? IntPtr.Zero : accessor.Handle;
                    updateRes = this.DataCenterUpdateQCSingleSet(currentHandle, ref cmd, ref ack);
                    // For example, a return of 1 with an ack status other than OK still gives
                    // false, and the log then shows both values.
                    isSuccess = (updateRes == 1 && ack.St == CommportGenericNativeDefine.CommonValue.COMMONVALUE_OK);

                    return isSuccess;
                }//using
            }
            finally
            {
                watch.Stop();

                var usedTime = watch.ElapsedMilliseconds;
                var unexpected = usedTime >= CommportHandleConst.LongTimeHandleThreshold;

                if (!isSuccess || unexpected)
                {
                   GenericLogger<TraceLogger>.RecordInfo(
                        "{0}:fail or unexpected, cmd is {1}, currentHandle is {2}, ack is {3}, updateRes is {4}, isSuccess is {5}, usedTime is {6}, unexpected is {7}.",
                        "DataCenterHandle.UpdateQCLJSingalSet",
                        cmd,
                        currentHandle,
                        ack,
                        updateRes,
                        isSuccess,
                        usedTime,
                        unexpected);
                }
            }//finally
        }

        /// <summary>
        /// Returns null in two cases: no handle is available, or the native call does not return 1.
        /// Otherwise the method returns the filled acknowledgement even when its St flag is false,
        /// so callers must check St themselves. The finally block logs whenever St is false or the
        /// call was slow.
        /// </summary>
        public DataTransNativeMethods.AckSetCommonQcLjSingleFile? DataCenterUpdateCommonQCSet(DataTransNativeMethods.CmdSetCommonQcLjSingleFile cmd)
        {
            #region 记录日志
            var watch = new Stopwatch();
            

            var currentHandle = IntPtr.Zero;
            var ack = DataTransNativeMethods.AckSetCommonQcLjSingleFile.Empty;
            var updateRes = 0;
            var isSuccess = false;
            #endregion
            try
            {
                watch.Start();

                using (var accessor = this.GetUseHandleAccessor())
                {
                    currentHandle = null == accessor ? IntPtr.Zero : accessor.Handle;
                    // This wrapper skips the native call when the handle is zero and returns null.
                    // The other wrappers in this class call native code with a zero handle
                    // instead.
                    if (IntPtr.Zero == currentHandle)
                    {
                        return null;
                    }

                    // The command is copied into unmanaged memory and passed as a raw pointer. The
                    // using block limits that memory's lifetime to the native call.
                    using (var intPtrnCmd = UnmanagedMemoryHandle.Create(cmd))
                    {
                        updateRes = this.DataCenterUpdateCommonQCSet(currentHandle, intPtrnCmd.Ptr, ref ack);

                        if (updateRes != 1)
                        {
                            return null;
                        }

                        // isSuccess mirrors the ack's own boolean status, not the native return
                        // code, which has already been checked above.
                        isSuccess = ack.St;
                        return ack;
                    }
                }//using
            }
            finally
            {
                watch.Stop();

                var usedTime = watch.ElapsedMilliseconds;
                var unexpected = usedTime >= CommportHandleConst.LongTimeHandleThreshold;

                if (!isSuccess || unexpected)
                {
                  GenericLogger<TraceLogger>.RecordInfo(
                        "{0}:fail or unexpected, cmd is {1}, currentHandle is {2}, ack is {3}, updateRes is {4}, isSuccess is {5}, usedTime is {6}, unexpected is {7}.",
                        "DataCenterHandle.DataCenterUpdateCommonQCSet",
                        cmd,
                        currentHandle,
                        ack,
                        updateRes,
                        isSuccess,
                        usedTime,
                        unexpected);
                }
            }//finally
        }

        /// <summary>
        /// Returns the acknowledgement only when the native result is 1 and its status is
        /// COMMONVALUE_OK. Any other outcome returns null, so callers never see a failing ack's
        /// contents. Those contents appear only in the trace log.
        /// </summary>
        public DataTransNativeMethods.AckCorrectCrp? CorrectCrpResult(DataTransNativeMethods.CmdCorrectCrp cmd)
        {
            #region 记录日志
            var watch = new Stopwatch();
           

            var currentHandle = IntPtr.Zero;
            var ack = DataTransNativeMethods.AckCorrectCrp.Empty;
            var correctRes = 0;
            var isSuccess = false;
            #endregion
            try
            {
                watch.Start();

                using (var accessor = this.GetUseHandleAccessor())
                {
                    currentHandle = null == accessor ? IntPtr.Zero : accessor.Handle;
                    correctRes = this.DataCenterCorrectCrpResult(currentHandle, ref cmd, ref ack);
                    isSuccess = (correctRes == 1 && ack.St == CommportGenericNativeDefine.CommonValue.COMMONVALUE_OK);
                    
                    return isSuccess ? ack : (DataTransNativeMethods.AckCorrectCrp?)null;
                }//using
            }
            finally
            {
                watch.Stop();

                var usedTime = watch.ElapsedMilliseconds;
                var unexpected = usedTime >= CommportHandleConst.LongTimeHandleThreshold;

                if (!isSuccess || unexpected)
                {
                   GenericLogger<TraceLogger>.RecordInfo(
                        "{0}:fail or unexpected, cmd is {1}, currentHandle is {2}, ack is {3}, correctRes is {4}, isSuccess is {5}, usedTime is {6}, unexpected is {7}.",
                        "DataCenterHandle.CorrectCrpResult",
                        cmd,
                        currentHandle,
                        ack,
                        correctRes,
                        isSuccess,
                        usedTime,
                        unexpected);
                }
            }//finally
        }

        /// <summary>
        /// Public overload that finds the current handle itself and delegates to the abstract
        /// DataCenterSynchronizeTime(IntPtr). A result of 1 counts as success.
        /// </summary>
        public Boolean DataCenterSynchronizeTime()
        {
            #region 记录日志
            var watch = new Stopwatch();
            var currentHandle = IntPtr.Zero;
            var syncRes = 0;
            var isSuccess = false;
            #endregion
            try
            {
                watch.Start();
                using (var accessor = this.GetUseHandleAccessor())
                {
                    currentHandle = null == accessor ? IntPtr.Zero : accessor.Handle;
                    syncRes = this.DataCenterSynchronizeTime(currentHandle);
                    isSuccess = (syncRes == 1);

                    return isSuccess;
                }//using
            }
            finally
            {
                watch.Stop();

                var usedTime = watch.ElapsedMilliseconds;
                var unexpected = usedTime >= CommportHandleConst.LongTimeHandleThreshold;

                if (!isSuccess || unexpected)
                {
                   GenericLogger<TraceLogger>.RecordInfo(
                        "{0}:fail or unexpected, currentHandle is {1}, syncRes is {2}, isSuccess is {3}, usedTime is {4}, unexpected is {5}.",
                        "DataCenterHandle.DataCenterSynchronizeTime",
                        currentHandle,
                        syncRes,
                        isSuccess,
                        usedTime,
                        unexpected);
                }
            }//finally
        }

        /// <summary>
        /// Sends the caller's CTR-result confirmation to the native side. The struct is passed by
        /// reference to a local copy, so native writes do not reach the caller.
        /// </summary>
        public Boolean DataCenterConfirmCtrResult(DataTransNativeMethods.EvtConfirmCtrResult evtConfirmCtrResult)
        {
            #region 记录日志
            var watch = new Stopwatch();


            var currentHandle = IntPtr.Zero;
            var confirmRes = 0;
            var isSuccess = false;
            #endregion
            try
            {
                watch.Start();
                using (var accessor = this.GetUseHandleAccessor())
                {
                    currentHandle = null == accessor ? IntPtr.Zero : accessor.Handle;
                    confirmRes = this.DataCenterConfirmCtrResult(currentHandle, ref evtConfirmCtrResult);
                    isSuccess = (confirmRes == 1);
                    
                    return isSuccess;
                }//using
            }
            finally
            {
                watch.Stop();

                var usedTime = watch.ElapsedMilliseconds;
                var unexpected = usedTime >= CommportHandleConst.LongTimeHandleThreshold;

                if (!isSuccess || unexpected)
                {
                   GenericLogger<TraceLogger>.RecordInfo(
                        "{0}:fail or unexpected, currentHandle is {1}, confirmRes is {2}, isSuccess is {3}, usedTime is {4}, unexpected is {5}.",
                        "DataCenterHandle.DataCenterConfirmCtrResult",
                        currentHandle,
                        confirmRes,
                        isSuccess,
                        usedTime,
                        unexpected);
                }
            }//finally
        }

        /// <summary>
        /// Sends a QCR-result confirmation, with the same handle, success and logging rules as the
        /// CTR confirmation.
        /// </summary>
        public Boolean DataCenterConfirmQcrResult(DataTransNativeMethods.EvtConfirmQcrResult evtConfirmQcrResult)
        {
            #region 记录日志
            var watch = new Stopwatch();
            var currentHandle = IntPtr.Zero;
            var confirmRes = 0;
            var isSuccess = false;
            #endregion
            try
            {
                watch.Start();
                using (var accessor = this.GetUseHandleAccessor())
                {
                    currentHandle = null == accessor ? IntPtr.Zero : accessor.Handle;
                    confirmRes = this.DataCenterConfirmQcrResult(currentHandle, ref evtConfirmQcrResult);
                    isSuccess = (confirmRes == 1);

                    return isSuccess;
                }//using
            }
            finally
            {
                watch.Stop();

                var usedTime = watch.ElapsedMilliseconds;
                var unexpected = usedTime >= CommportHandleConst.LongTimeHandleThreshold;

                if (!isSuccess || unexpected)
                {
                   GenericLogger<TraceLogger>.RecordInfo(
                        "{0}:fail or unexpected, currentHandle is {1}, confirmRes is {2}, isSuccess is {3}, usedTime is {4}, unexpected is {5}.",
                        "DataCenterHandle.DataCenterConfirmQcrResult",
                        currentHandle,
                        confirmRes,
                        isSuccess,
                        usedTime,
                        unexpected);
                }
            }//finally
        }

        /// <summary>
        /// Pushes the caller's QC control-status event to the native side. Success means the native
        /// result is exactly 1.
        /// </summary>
        public Boolean DataCenterSynchronizeQCOutOfControlStatus(DataTransNativeMethods.EvtCommonQCControlStatus evtCommonQCControlStatus)
        {
            #region 记录日志
            var watch = new Stopwatch();


            var currentHandle = IntPtr.Zero;
            var syncRes = 0;
            var isSuccess = false;
            #endregion
            try
            {
                watch.Start();
                using (var accessor = this.GetUseHandleAccessor())
                {
                    currentHandle = null == accessor ? IntPtr.Zero : accessor.Handle;
                    syncRes = this.DataCenterSynchronizeQCOutOfControlStatus(currentHandle, ref evtCommonQCControlStatus);
                    isSuccess = (syncRes == 1);

                    return isSuccess;
                }//using
            }
            finally
            {
                watch.Stop();

                var usedTime = watch.ElapsedMilliseconds;
                var unexpected = usedTime >= CommportHandleConst.LongTimeHandleThreshold;

                if (!isSuccess || unexpected)
                {
                   GenericLogger<TraceLogger>.RecordInfo(
                        "{0}:fail or unexpected, currentHandle is {1}, syncRes is {2}, isSuccess is {3}, usedTime is {4}, unexpected is {5}.",
                        "DataCenterHandle.DataCenterSynchronizeQCOutOfControlStatus",
                        currentHandle,
                        syncRes,
                        isSuccess,
                        usedTime,
                        unexpected);
                }
            }//finally
        }

        /// <summary>
        /// Any native result other than 1 is reported as NET_DISCONNECT, so a failed query looks
        /// the same as a lost connection to the base class.
        /// </summary>
        protected override CommportGenericNativeDefine.NetState GetNetStateUnsafe(IntPtr handle)
        {
            var netStateEvt = CommportGenericNativeDefine.NetStateEvt.Empty;
            var getRes = 0;
            getRes = this.DataCenterGetNetstate(handle, ref netStateEvt);

            if (getRes != 1)
            {
                return CommportGenericNativeDefine.NetState.NET_DISCONNECT;
            }

            return netStateEvt.NetState;
        }

        /// <summary>
        /// Reuses the net-state query and reads its VersionStatus field. A failed query reports
        /// EQUAL, not an error.
        /// </summary>
        protected override CommportGenericNativeDefine.VersionStatus GetVersionStatusSafe(IntPtr handle)
        {
            var netStateEvt = CommportGenericNativeDefine.NetStateEvt.Empty;
            var getRes = 0;
            getRes = this.DataCenterGetNetstate(handle, ref netStateEvt);

            if (getRes != 1)
            {
                return CommportGenericNativeDefine.VersionStatus.EQUAL;
            }

            return netStateEvt.VersionStatus;
        }

        /// <summary>
        /// Opens the native channel and starts the receiver. It returns zero without side effects
        /// if a receiver already exists. Otherwise it opens, registers the callbacks, creates the
        /// exit signal and starts the thread. The finally block undoes a partial open on any
        /// failure.
        /// </summary>
        protected override IntPtr CreateHandle(Object[] args)
        {
            #region arg
            var argsCount = args.Length;
            // Missing entries become null, so a short argument array still logs cleanly. These
            // locals feed only the failure log below.
            var arg0 = (argsCount <= 0) ? null : args[0];
            var arg1 = (argsCount <= 1) ? null : args[1];
            var arg2 = (argsCount <= 2) ? null : args[2];

            if (null != arg1)
            {
                var type = (CommportGenericNativeDefine.IvdType)(arg1);
            }

            if (null != arg2)
            {
                var port = (Int32)(arg2);
            }
            #endregion
            #region 记录日志
            var currentReceiver = default(Thread);
            var currentReceiverSignal = default(ManualResetEvent);
            var needStart = false;
            var dataCenterOpened = IntPtr.Zero;
            var receiverStartSuccess = false;
            var isSuccess = false;
            #endregion
            try
            {
                currentReceiver = this.receiver;
                currentReceiverSignal = this.receiverExitSignal;

                // needStart is still false here, so the rollback in finally leaves the running
                // receiver and its signal untouched. Only the new open attempt fails.
                if (null != currentReceiver)
                {
                    return IntPtr.Zero;
                }

                needStart = true;

                // The serial-confirmation callback goes in at open time, so native code can call
                // it before any result callback is registered.
                dataCenterOpened = this.DataCenterOpen(args, this.callbackConfirmIvdSerialno);
                if (dataCenterOpened == IntPtr.Zero)
                {
                    return IntPtr.Zero;
                }
                // All result callbacks are registered before the receiver thread starts, and no
                // unregister call exists in this class. The delegate fields must therefore stay
                // alive for as long as native code holds them.
                this.DataCenterRegisterCtrArrivedNotify(dataCenterOpened, this.callbackCtrArrived);
                this.DataCenterRegisterQCRArrivedNotify(dataCenterOpened, this.callbackQcrArrived);
                this.DataCenterRegisterCRPArrivedNotify(dataCenterOpened, this.callbackCrpArrived);
                this.DataCenterRegisterCRPQCRArrivedNotify(dataCenterOpened, this.callbackCrpqcrArrived);
                this.DataCenterRegisterCommonCtrArrivedNotify(dataCenterOpened, this.callbackCommonCtrArrived);
                this.DataCenterRegisterCommonQcrArrivedNotify(dataCenterOpened, this.callbackCommonQcrArrived);
                this.DataCenterRegisterA1CCtrArrivedNotify(dataCenterOpened, this.callbackA1cArrived);
                // The signal is assigned before the thread starts. ReceiveLoop reads the field on
                // its first pass, so reversing these two steps would hand it a null signal.
                this.receiverExitSignal = new ManualResetEvent(false);
                // The lambda captures the local dataCenterOpened, so the loop keeps using the
                // handle returned by this open.
                this.receiver = new Thread(() => this.ReceiveLoop(dataCenterOpened));
                this.receiver.Start();

                receiverStartSuccess = true;
                isSuccess = true;
                return dataCenterOpened;
            }//try
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "{0}:fail, argsCount is {1}, arg0 is {2}, currentReceiver is {3}, currentReceiverSignal is {4}, needStart is {5}, dataCenterOpened is {6}, receiverStartSuccess is {7}, isSuccess is {8}, arg1 is {9}, arg2 is {10}.", 
                        "DataCenterHandle.CreateHandle", 
                        argsCount, 
                        arg0, 
                        currentReceiver, 
                        currentReceiverSignal, 
                        needStart, 
                        dataCenterOpened,
                        receiverStartSuccess, 
                        isSuccess,
                        arg1,
                        arg2);
                }

                // Rollback runs only when this call got past the existing-receiver check. It
                // closes a native channel opened here, if one exists, and clears both fields so a
                // later CreateHandle can try again. For example, an exception while registering
                // callbacks closes the channel and leaves receiver null.
                if (!isSuccess)
                {
                    if (needStart)
                    {
                        if (dataCenterOpened != IntPtr.Zero)
                        {
                            this.DataCenterClose(dataCenterOpened);
                        }

                        this.receiverExitSignal = null;
                        this.receiver = null;
                    }
                }
            }//finally
        }

        /// <summary>
        /// Native tracing is shut down before the channel closes. Open started that tracing, so
        /// each open and destroy pair balances one initialize with one uninitialize.
        /// </summary>
        protected override void DestroyHandle(IntPtr handle)
        {
            this.NewDataTransNativeMethods.DataCenterUnitializeTraceOne();

            this.DataCenterClose(handle);
        }

        /// <summary>
        /// The base cleanup runs first. When no receiver exists, the method returns quietly.
        /// Otherwise it sets the exit signal, wakes the native notification queue with the current
        /// handle, and joins the thread. Only then are the fields cleared, so ReceiveLoop never
        /// reads a null signal.
        /// </summary>
        protected override void OnClosing()
        {
            base.OnClosing();
            #region 记录日志
            var currentReceiverSignal = default(ManualResetEvent);
            var currentReceiver = default(Thread);
            var hasSignaled = false;
            var handle = IntPtr.Zero;
            var isSuccess = false;
            #endregion
            try
            {
                currentReceiverSignal = this.receiverExitSignal;
                currentReceiver = this.receiver;

                if (null == currentReceiver)
                {
                    return;
                }

                // The signal must be set before the wake call. When the woken ReceiveLoop comes
                // back around, WaitOne(0) then sees the signal and the loop ends instead of
                // waiting again.
                hasSignaled = this.receiverExitSignal.Set();
                using (var accessor = this.GetUseHandleAccessor())
                {
                    handle = null == accessor ? IntPtr.Zero : accessor.Handle;
                    this.DataCenterWakeIVDEvt(handle);
                }
                // Blocks until the loop returns, so any notification handler already running
                // finishes before this instance drops its receiver.
                this.receiver.Join();
                this.receiverExitSignal = null;
                this.receiver = null;

                // The close counts as failed if setting the signal returned false or no handle was
                // available for the wake call. Either case is logged.
                var isFailure =
                    !hasSignaled
                    || (null == currentReceiver)
                    || (IntPtr.Zero == handle);

                isSuccess = !isFailure;
            }//try
            finally
            {
                if (!isSuccess)
                {
                   GenericLogger<TraceLogger>.RecordInfo("{0}:fail.", "DataCenterHandle.OnClosing",
                        currentReceiverSignal, currentReceiver, hasSignaled, handle, isSuccess);
                }
            }//finally
        }

        /// <summary>
        /// Virtual hook with an empty body. The base class does nothing with the handler or args it
        /// receives.
        /// </summary>
        protected virtual void DataCenterReplyChangeWorkListState(
            EventHandler<DataCenterHandleNotifyWorkSheetChangeEventArgs> evt,
            DataCenterHandleNotifyWorkSheetChangeEventArgs ack)
        {

        }

        /// <summary>
        /// Builds the asynchronous worksheet reply. The boolean NeedDilute becomes COMMONVALUE_YES
        /// or COMMONVALUE_NO. Position and patient data are copied as they are.
        /// </summary>
        private static DataTransNativeMethods.EvtQueryWorkSheet ToEvtQueryWorkSheet(DataCenterHandleWorkSheetResponse response)
        {
            var evt = DataTransNativeMethods.EvtQueryWorkSheet.Empty;
            evt.SampleId = response.SampleId;
            evt.SerialNo = response.SerialNo;
            evt.AnalyzeMode = response.AnalyzeMode;
            evt.NeedDilute = response.NeedDilute ? CommportGenericNativeDefine.CommonValue.COMMONVALUE_YES : CommportGenericNativeDefine.CommonValue.COMMONVALUE_NO;
            evt.Position = response.TubePosition;
            evt.PatientInfo = response.PatientInfo;
            evt.SampleOrderNo = response.SampleOrderNo;
            evt.St = response.St;
            return evt;
        }

        /// <summary>
        /// Same copy as the async form, except that CtrlName is always CTRLNAME_QUERYWORKLIST and
        /// the serial number goes into the Serialno field.
        /// </summary>
        private static DataTransNativeMethods.AckQueryworksheet ToAckQueryWorkSheet(DataCenterHandleWorkSheetResponse response)
        {
            var evt = DataTransNativeMethods.AckQueryworksheet.Empty;
            evt.CtrlName = DataTransNativeMethods.CtrlName.CTRLNAME_QUERYWORKLIST;
            evt.SampleId = response.SampleId;
            evt.Serialno = response.SerialNo;
            evt.AnalyzeMode = response.AnalyzeMode;
            evt.NeedDilute = response.NeedDilute ? CommportGenericNativeDefine.CommonValue.COMMONVALUE_YES : CommportGenericNativeDefine.CommonValue.COMMONVALUE_NO;
            evt.Position = response.TubePosition;
            evt.PatientInfo = response.PatientInfo; 
            evt.SampleOrderNo = response.SampleOrderNo;
            evt.St = response.St;
            return evt;
        }

        /// <summary>
        /// Builds the common-format reply. The tube position is renamed field by field: shelf
        /// becomes carrier and rack identifier becomes carrier identifier. Patient data are
        /// flattened into WorksheetInfo. The four reserve fields carry extra data: Reserve1 holds
        /// GenderIDSName, Reserve2 the emergency state, Reserve3 InnerID, and Reserve4 the species
        /// index as decimal text.
        /// </summary>
        private static DataTransNativeMethods.AckCommonQueryworksheet ToAckCommonQueryWorkSheet(DataCenterHandleWorkSheetResponse response)
        {
            var ctr = response.TubePosition;
            var commonCtr = CommportGenericNativeDefine.CommonTubePosition.Empty;
            commonCtr.CarrierNo = ctr.Shelfno;
            commonCtr.TubeNo = ctr.Tubeno;
            commonCtr.CarrierIdentifier = ctr.RackIdentifier;
            commonCtr.CarrierCode = ctr.ShelfCode;

            var patientInfo = response.PatientInfo;
            var worksheetInfo = DataTransNativeMethods.WorksheetInfo.Empty;
            worksheetInfo.PatientType = patientInfo.PatientType;
            worksheetInfo.PatientSeriousNo = patientInfo.PatientSeriousNo;
            // The field names do not match one to one: PatinetName receives the owner name and
            // PatientLastName receives the patient name.
            worksheetInfo.PatinetName = patientInfo.OwnerName;
            worksheetInfo.PatientLastName = patientInfo.PatientName;
            worksheetInfo.Gender = patientInfo.SexType;
            worksheetInfo.Birthday = patientInfo.Birthday;
            worksheetInfo.Age = patientInfo.Age;
            worksheetInfo.AgeType = patientInfo.AgeType;
            worksheetInfo.ReferenceGropup = patientInfo.ReferenceGropup;
            worksheetInfo.ChargeType = patientInfo.ChargeType;
            worksheetInfo.Department = patientInfo.Department;
            worksheetInfo.BedNo = patientInfo.BedNo;
            worksheetInfo.SampleItemType = patientInfo.SampleType;
            worksheetInfo.DrawTime = patientInfo.DrawTime;
            worksheetInfo.SendTime = patientInfo.SendTime;
            worksheetInfo.Sender = patientInfo.Sender;
            worksheetInfo.Reserve1 = patientInfo.GenderIDSName;

            var evt = DataTransNativeMethods.AckCommonQueryworksheet.Empty;
            evt.St = response.St;
            evt.SampleId = response.SampleId;
            evt.Serialno = response.SerialNo;
            evt.AnalyzeMode = response.AnalyzeMode;
            // Dilution and multi-quantity settings are combined into a single MeasureInfo value by
            // the extension helper, not copied separately.
            evt.MeasureInfo = CommportGenericNativeDefineExtension.ToMeasureInfo(response.NeedDilute, response.MultiQuantity);
            evt.SampleOrderNo = response.SampleOrderNo;
            evt.WorksheetInfo = worksheetInfo;
            evt.Position = commonCtr;
            evt.SetExtra1(response.QueryExtra1);
            evt.Reserve2 = response.SampleEmergencyState;
            evt.Reserve3 = response.InnerID;
            // AnimalSpeciesIndex is turned into text with ToString, so an index of 3 is sent as
            // "3".
            evt.Reserve4 = response.PatientInfo.AnimalSpeciesIndex.ToString();
            
            return evt;
        }

        /// <summary>
        /// Same field renaming as the inline conversion in ToAckCommonQueryWorkSheet: shelf number
        /// to carrier number, tube number kept, rack identifier and shelf code to the carrier
        /// fields.
        /// </summary>
        private static CommportGenericNativeDefine.CommonTubePosition ToCommonTubePosition(CommportGenericNativeDefine.TubePosition position)
        {
            var commonCtr = CommportGenericNativeDefine.CommonTubePosition.Empty;
            commonCtr.CarrierNo = position.Shelfno;
            commonCtr.TubeNo = position.Tubeno;
            commonCtr.CarrierIdentifier = position.RackIdentifier;
            commonCtr.CarrierCode = position.ShelfCode;
            return commonCtr;
        }

        /// <summary>
        /// Copies the shared fields of a start-counting event into the common form and converts the
        /// position with ToCommonTubePosition.
        /// </summary>
        private static DataTransNativeMethods.EvtCommonStartcounting ToCommonStartcounting(DataTransNativeMethods.EvtNotifyStartcounting evt)
        {
            var commonEvt = DataTransNativeMethods.EvtCommonStartcounting.Empty;
            commonEvt.St = evt.St;
            commonEvt.SampleId = evt.SampleId;
            commonEvt.Serialno = evt.Serialno;
            commonEvt.AnalyzeMode = evt.AnalyzeMode;
            commonEvt.Position = ToCommonTubePosition(evt.Position);
            return commonEvt;
        }

        /// <summary>
        /// Builds a worksheet-change notification from a response. TubeOrderState is fixed to
        /// ISSUED, the patient name goes into AnimalName, and AnimalSpecies is used, not the
        /// species index.
        /// </summary>
        private static DataCenterHandleNotifyWorkSheetChangeEventArgs ToWorkSheetChangeEventArgs(DataCenterHandleWorkSheetResponse response)
        {
            var evt = new DataTransNativeMethods.WorksheetInfoEx();
            evt.Age = response.PatientInfo.Age;
            evt.AgeType = response.PatientInfo.AgeType;
            evt.AnalyzeMode = response.AnalyzeMode;
            evt.AnimalName = response.PatientInfo.PatientName;
            evt.Birthday = response.PatientInfo.Birthday;
            evt.CreateTime = response.PatientInfo.CreateTime;
            evt.Gender = response.PatientInfo.SexType;
            evt.Identifier = response.Identify;
            evt.OwnerName = response.PatientInfo.OwnerName;
            evt.PatientSeriousNo = response.PatientInfo.PatientSeriousNo;
            evt.PatientSpecies = response.PatientInfo.AnimalSpecies;
            evt.PatientType = response.PatientInfo.PatientType;
            evt.SampleId = response.SampleId;
            evt.Sender = response.PatientInfo.Sender;
            evt.SendTime = response.PatientInfo.SendTime;
            evt.TubeOrderState = DataTransNativeMethods.TubeOrderState.ISSUED;
            evt.DrawTime = response.PatientInfo.DrawTime;

            return new DataCenterHandleNotifyWorkSheetChangeEventArgs(
                new DataCenterHandleNotifyWorkSheetChangeRequest(evt));
        }

        /// <summary>
        /// Runs on the receiver thread. The dispatch table is built once per thread. Both the async
        /// worksheet request and the async worksheet result are sent to the same handler.
        /// EVT_CURRENTUNITINFOS_NOTIFY_ARRIVED is served by OnCurrentParamUnitArrived.
        /// </summary>
        private void ReceiveLoop(IntPtr handle)
        {
            var handlers = CollectionAdditory.CreateDictionary<DataTransNativeMethods.ProxyEvtType, HandleProxyNotifyAction>(
                DataTransNativeMethods.ProxyEvtType.EVT_NETSTATE_CHANGED, new HandleProxyNotifyAction(this.OnNetStateChanged), 
                DataTransNativeMethods.ProxyEvtType.EVT_QUERY_WORKSHEETLIST_REQUEST, new HandleProxyNotifyAction(this.OnQueryWorkSheetListRequest),
                DataTransNativeMethods.ProxyEvtType.EVT_QUERY_ASYNCWORKSHEETLIST_REQUEST, new HandleProxyNotifyAction(this.OnQueryAyncWorkSheetListRequest),
                DataTransNativeMethods.ProxyEvtType.EVT_QUERY_ASYNCWORKSHEETLIST_RESULT, new HandleProxyNotifyAction(this.OnQueryAyncWorkSheetListRequest), 
                DataTransNativeMethods.ProxyEvtType.EVT_QUERY_PARAMRESULT_REQUEST, new HandleProxyNotifyAction(this.OnQueryParamResultRequest), 
                DataTransNativeMethods.ProxyEvtType.EVT_ASMEAR_RESULT_ARRIVED, new HandleProxyNotifyAction(this.OnEvtSmearResultArrived), 
                DataTransNativeMethods.ProxyEvtType.EVT_SAMPLE_STARTCOUNTING_NOTIFY_ARRIVED, new HandleProxyNotifyAction(this.OnEvtNotifyStartCounting), 
                DataTransNativeMethods.ProxyEvtType.EVT_CURRENTUNITINFOS_NOTIFY_ARRIVED, new HandleProxyNotifyAction(this.OnCurrentParamUnitArrived), 
                DataTransNativeMethods.ProxyEvtType.EVT_COMMON_SAMPLE_STARTCOUNTING_NOTIFY_ARRIVED, new HandleProxyNotifyAction(this.OnNotifyCommonStartCounting), 
                DataTransNativeMethods.ProxyEvtType.EVT_COMMON_QUERY_WORKSHEETLIST_REQUEST, new HandleProxyNotifyAction(this.OnCommonQueryWorkSheetListRequest), 
                DataTransNativeMethods.ProxyEvtType.EVT_A1C_IVD_CAPABILITY, new HandleProxyNotifyAction(this.OnA1cCapabilityArrived), 
                DataTransNativeMethods.ProxyEvtType.EVT_COMMON_UPDATEQCSET_NOTIFY_ARRIVED, new HandleProxyNotifyAction(this.OnUpdateQCSingleSetArrived), 
                DataTransNativeMethods.ProxyEvtType.EVT_WORKLIST_STATE_CHANGED, new HandleProxyNotifyAction(this.OnNotifyWorkSheetStateRequest),
                DataTransNativeMethods.ProxyEvtType.EVT_COMMON_QUERY_WORKSHEETLIST_MULTI_REQUEST, new HandleProxyNotifyAction(OnCommonQueryWorkSheetListMultiRequest));
           
            // WaitOne(0) checks the signal without blocking. Each pass either handles one
            // notification or, on a zero pointer, loops straight back. OnClosing's wake call lets
            // a waiting fetch return so that this check runs again.
            while (!this.receiverExitSignal.WaitOne(0))
            {
                var notifyptr = this.DataCenterGetIVDNotify(handle);

                if (notifyptr != IntPtr.Zero)
                {
                    this.HandleNotify(handlers, handle, notifyptr);
                }
            }
        }

        /// <summary>
        /// Common shape for every dispatched handler: the channel handle plus the
        /// already-marshalled notification header, whose data field points at the payload.
        /// </summary>
        private delegate void HandleProxyNotifyAction(IntPtr handle, DataTransNativeMethods.ProxyEvtNotify evtNotify);

        /// <summary>
        /// Marshals the notification header, looks up a handler by its evtType and calls it. It
        /// then gives the notification memory back through DataCenterReleaseIVDEvtNotify. An
        /// unknown type or a null table entry is logged and then released like any other
        /// notification. Every call slower than the threshold is logged with its event type.
        /// </summary>
        private void HandleNotify(Dictionary<DataTransNativeMethods.ProxyEvtType, HandleProxyNotifyAction> handlers, IntPtr handle, IntPtr notifyptr)
        {
            var watch = Stopwatch.StartNew();

            // 用于异常处理
            var evtType = DataTransNativeMethods.ProxyEvtType.EVT_FIRST;
            try
            {
                // 处理 IVD 事件
                var evtNotify = InteropHelper.PtrToStructure<DataTransNativeMethods.ProxyEvtNotify>(notifyptr);
                evtType = evtNotify.evtType;

                var hasValue = false;
                HandleProxyNotifyAction handler = null;

                hasValue = handlers.TryGetValue(evtType, out handler);

                if ((!hasValue) || (null == handler))
                {
                    GenericLogger<TraceLogger>.RecordInfo("{0}:fail to handle evt.", "DataCenterHandle.HandleNotify",
                        evtNotify,
                        hasValue,
                        handler);
                }

                else
                {
                    handler(handle, evtNotify);
                }

                this.DataCenterReleaseIVDEvtNotify(notifyptr);
                notifyptr = IntPtr.Zero;
            }// try
            catch (Exception ex)
            {
                // 排除异常传递
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                // Non-critical exceptions are logged and swallowed, which keeps the receive loop
                // running after a faulty notification. Exceptions that ExceptionHelper classes as
                // critical are rethrown and end the receiver thread.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }//catch
            finally
            {
                watch.Stop();
                var usedTime = watch.ElapsedMilliseconds;

                if (usedTime >= CommportHandleConst.LongTimeHandleThreshold)
                {
                    GenericLogger<TraceLogger>.RecordInfo("{0}:handle takes too much time, handle is {1}, usedTime is {2}, evtType is {3}.", 
                        "DataCenterHandle.HandleNotify",
                        handle,
                        usedTime,
                        evtType);
                }
            }
        }

        private void OnNetStateChanged(IntPtr handle, DataTransNativeMethods.ProxyEvtNotify evtNotify)
        {
            // Marshals the payload as a NetStateEvt and passes it to the base class's
            // OnNetStateChanged overload, which takes event args.
            this.OnNetStateChanged(new NetStateEventArgs(InteropHelper.PtrToStructure<CommportGenericNativeDefine.NetStateEvt>(evtNotify.data)));
        }

        /// <summary>
        /// Handles a plain worksheet query. With a subscriber, it raises QueryWorkSheet and leaves
        /// the answer to a later ReplyWorkSheet call. Without one, it immediately sends a
        /// COMMONVALUE_FAIL acknowledgement that echoes the command's control name, sample ID and
        /// serial number. The missing subscriber is logged even when that reply succeeds.
        /// </summary>
        private void OnQueryWorkSheetListRequest(IntPtr handle, DataTransNativeMethods.ProxyEvtNotify evtNotify)
        {
            #region 记录日志
            var request = default(DataCenterHandleQueryWorkSheetRequest);
            var currentHandler = default(EventHandler<DataCenterHandleQueryWorkSheetEventArgs>);
            var replyRes = 0;
            var isSuccess = false;
            #endregion
            try
            {
                var isFailure = false;
                var cmd = InteropHelper.PtrToStructure<DataTransNativeMethods.CmdQueryworksheet>(evtNotify.data);
                var generalParams = new String[0];
                // Plain queries carry no general parameters, so an empty array and an empty
                // trailing string are passed. The flag pair is (false,false).
                request = new DataCenterHandleQueryWorkSheetRequest(false, false, cmd.SampleId, cmd.Serialno, cmd.Position, cmd.SampleItemType, generalParams, "");
                
                currentHandler = this.QueryWorkSheet;

                if (null == currentHandler)
                {
                    var ack = DataTransNativeMethods.AckQueryworksheet.Empty;
                    ack.CtrlName = cmd.CtrlName;
                    ack.SampleId = cmd.SampleId;
                    ack.Serialno = cmd.Serialno;
                    ack.AnalyzeMode = String.Empty;
                    ack.PatientInfo = DataTransNativeMethods.PatientInfo.Empty;
                    ack.St = CommportGenericNativeDefine.CommonValue.COMMONVALUE_FAIL;
                    replyRes = this.DataCenterReplyQueryWorklist(handle, ref ack);
                    isFailure = isFailure || !(replyRes == 1);
                }
                else
                {
                    DelegateHelper.RaiseEvent(currentHandler, this,
                        new DataCenterHandleQueryWorkSheetEventArgs(request));
                }

                isSuccess = !isFailure;
            }// try
            finally
            {
                var handlerIsNull = null == currentHandler;
                if (!isSuccess || handlerIsNull)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "{0}:fail or unexpected, handle is {1}, evtNotify is {2}, request is {3}, currentHandler is {4}, replyRes is {5}, isSuccess is {6}.",
                        "DataCenterHandle.OnQueryWorkSheetListRequest",
                        handle, 
                        evtNotify,
                        request, 
                        currentHandler,
                        replyRes,
                        isSuccess);
                }
            }//finally
        }

        /// <summary>
        /// Asynchronous query. The request is first acknowledged to the native side: OK if a
        /// subscriber exists, FAIL if not. Only when that acknowledgement returns 1 is
        /// QueryWorkSheet raised. The worksheet itself follows later through ReplyWorkSheet.
        /// </summary>
        private void OnQueryAyncWorkSheetListRequest(IntPtr handle, DataTransNativeMethods.ProxyEvtNotify evtNotify)
        {
            #region 记录日志
            var request = default(DataCenterHandleQueryWorkSheetRequest);
            var currentHandler = default(EventHandler<DataCenterHandleQueryWorkSheetEventArgs>);
            var replyRes = 0;
            var isSuccess = false;
            #endregion
            try
            {
                var query = InteropHelper.PtrToStructure<DataTransNativeMethods.CmdAsyncQueryworksheet>(evtNotify.data);
                var generalParams = new String[0];
                // The flag pair is (false,true). ReplyWorkSheet looks at these flags to choose its
                // native reply.
                request = new DataCenterHandleQueryWorkSheetRequest(false, true, query.SampleId, query.Serialno, query.Position, query.SampleItemType, generalParams, "");
                
                currentHandler = this.QueryWorkSheet;

                var isOk = (null != currentHandler);

                var common = isOk
                    ? DataTransNativeMethods.CreateAckOk(query.CtrlName,
                        query.Serialno)
                    : DataTransNativeMethods.CreateAckFail(query.CtrlName,
                        query.Serialno);

                replyRes = this.DataCenterReplyQueryWorkListRequest(handle, ref common);

                var isFailure = !(replyRes == 1);

                if (isFailure)
                {
                    return;
                }

                DelegateHelper.RaiseEvent(currentHandler, this,
                    new DataCenterHandleQueryWorkSheetEventArgs(request));

                isSuccess = true;
            }// try
            finally
            {
                var isFailure = (null == currentHandler);

                if (!isSuccess || isFailure)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "{0}:fail, handle is {1}, evtNotify is {2}, query is {3}, currentHandler is {4}, replyRes is {5}, isSuccess is {6}.",
                        "DataCenterHandle.OnQueryAsyncWorkSheetListRequest",
                        handle, 
                        evtNotify,
                        request,
                        currentHandler, 
                        replyRes,
                        isSuccess);
                }
            }//finally
        }

        /// <summary>
        /// The command is marshalled before the subscriber check, so the log for a missing
        /// subscriber can show it. The handler is invoked directly, and any exception it throws
        /// reaches HandleNotify's catch. No reply is sent here; the subscriber answers through
        /// ReplyQueryParamResult.
        /// </summary>
        private void OnQueryParamResultRequest(IntPtr handle, DataTransNativeMethods.ProxyEvtNotify evtNotify)
        {
            #region 记录日志
            var cmd = DataTransNativeMethods.CmdQueryparamresult.Empty;
            var currentHandler = default(EventHandler<QueryParamResultEventArgs>);
            #endregion
            try
            {
                cmd = InteropHelper.PtrToStructure<DataTransNativeMethods.CmdQueryparamresult>(evtNotify.data);
                currentHandler = this.QueryParamResult;

                if (null == currentHandler)
                {
                    return;
                }

                currentHandler(this, new QueryParamResultEventArgs(cmd));
            }
            finally
            {
                var isNullHandler = (null == currentHandler);

                if (isNullHandler)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "{0}:unexpected, handle is {1}, evtNotify is {2}, cmd is {3}, currentHandler is {4}.",
                        "DataCenterHandle.OnQueryParamResultRequest",
                        handle, 
                        evtNotify, 
                        cmd,
                        currentHandler);

                }
            }
        }

        private void OnEvtNotifyStartCounting(IntPtr handle, DataTransNativeMethods.ProxyEvtNotify evtNotify)
        {
            #region 记录日志
            var currentHandler = default(EventHandler<DataCenterHandleStartCountingEventArgs>);
            var evt = DataTransNativeMethods.EvtNotifyStartcounting.Empty;
            var isSuccess = false;
            #endregion
            try
            {
                currentHandler = this.StartCounting;
            }// try
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "{0}:fail, handle is {1}, evtNotify is {2}, currentHandler is {3}, evt is {4}, isSuccess is {5}.",
                        "DataCenterHandle.OnEvtNotifyStartCounting", 
                        handle, evtNotify, currentHandler, evt, isSuccess);
                }
            }//finally
        }

        /// <summary>
        /// The payload is marshalled only when a StartCounting subscriber exists. Both a missing
        /// subscriber and an exception in the handler leave isSuccess false and are logged.
        /// </summary>
        private void OnNotifyCommonStartCounting(IntPtr handle, DataTransNativeMethods.ProxyEvtNotify evtNotify)
        {
            #region 记录日志
            var currentHandler = default(EventHandler<DataCenterHandleStartCountingEventArgs>);
            var evt = DataTransNativeMethods.EvtCommonStartcounting.Empty;
            var isSuccess = false;
            #endregion
            try
            {
                currentHandler = this.StartCounting;

                if (null == currentHandler)
                {
                    return;
                }

                evt = InteropHelper.PtrToStructure<DataTransNativeMethods.EvtCommonStartcounting>(evtNotify.data);
                currentHandler(this, new DataCenterHandleStartCountingEventArgs(evt));
                isSuccess = true;
            }// try
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "{0}:fail, handle is {1}, evtNotify is {2}, currentHandler is {3}, evt is {4}.", 
                    "DataCenterHandle.OnNotifyCommonStartCounting", 
                    handle, evtNotify, currentHandler, evt);
            }//finally
        }

        /// <summary>
        /// Copies the first ValidCount entries of the common unit array into a new list, keeping
        /// only the parameter name and unit of each. It passes the event's serial number and IVD
        /// type along with them.
        /// </summary>
        private void OnCommonCurrentParamUnitArrived(IntPtr handle, DataTransNativeMethods.ProxyEvtNotify evtNotify)
        {
            #region 记录日志
            var currentHandler = default(EventHandler<DataCenterHandleCurrentParamUnitArrivedEventArgs>);
            #endregion
            try
            {
                currentHandler = this.CurrentParamUnitArrived;

                if (null == currentHandler)
                {
                    return;
                }

                var evt = InteropHelper.PtrToStructure<DataTransNativeMethods.EvtCommonCurrentUnitinfo>(evtNotify.data);
                var temp = new List<DataTransNativeMethods.CommonUnitinfo>();
                // For example, ValidCount 2 copies UnitInfos[0] and UnitInfos[1], whatever size
                // the array has. A count of 0 gives an empty list.
                for (int i = 0; i < evt.ValidCount; i++)
                {
                    var val = DataTransNativeMethods.CommonUnitinfo.Empty;
                    val.ParamName = evt.UnitInfos[i].ParamName;
                    val.Unit=evt.UnitInfos[i].Unit;
                    temp.Add(val);
                }
                currentHandler(this, new DataCenterHandleCurrentParamUnitArrivedEventArgs(temp, evt.Serialno, String.Empty, evt.IVDType));

            }// try
            finally
            {
                var isNullHandler = (null == currentHandler);

                if (isNullHandler)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "{0}:unexpected, handle is {1}, evtNotify is {2}, currentHandler is {3}.",
                        "DataCenterHandle.OnCurrentParamUnitArrived",
                        handle, evtNotify, currentHandler);
                }
            }
        }

        /// <summary>
        /// Handler registered for unit-info notifications. It copies ValidUnitinfoCount entries
        /// into common unit records. This payload carries no serial number, so an empty string is
        /// passed in its place.
        /// </summary>
        private void OnCurrentParamUnitArrived(IntPtr handle, DataTransNativeMethods.ProxyEvtNotify evtNotify)
        {
            #region 记录日志
            var currentHandler = default(EventHandler<DataCenterHandleCurrentParamUnitArrivedEventArgs>);
            #endregion
            try
            {
                currentHandler = this.CurrentParamUnitArrived;

                if (null == currentHandler)
                {
                    return;
                }

                var evt = InteropHelper.PtrToStructure<DataTransNativeMethods.EvtCurrentUnitinfo>(evtNotify.data);
                var temp = new List<DataTransNativeMethods.CommonUnitinfo>();
                // The loop bound comes from the payload's count field, not from the array length.
                // With a count of 0, subscribers receive an empty list.
                for (int i = 0; i < evt.ValidUnitinfoCount; i++)
                {
                    var val = DataTransNativeMethods.CommonUnitinfo.Empty;
                    val.ParamName = evt.UnitInfos[i].ParamName;
                    val.Unit = evt.UnitInfos[i].Unit;
                    temp.Add(val);
                }
                currentHandler(this, new DataCenterHandleCurrentParamUnitArrivedEventArgs(temp, String.Empty, String.Empty, evt.IVDType));

            }// try
            finally
            {
                var isNullHandler = (null == currentHandler);

                if (isNullHandler)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "{0}:unexpected, handle is {1}, evtNotify is {2}, currentHandler is {3}.",
                        "DataCenterHandle.OnCurrentParamUnitArrived",
                        handle, evtNotify, currentHandler);
                }
            }
        }

        /// <summary>
        /// Common worksheet query. The carrier-based position is converted back to the shelf-based
        /// TubePosition the request type expects. The command's Extra1 becomes the general
        /// parameters and Reserve2 goes through as the last request argument. Without a subscriber,
        /// a FAIL acknowledgement is sent that echoes sample ID, serial number and Extra1.
        /// </summary>
        private void OnCommonQueryWorkSheetListRequest(IntPtr handle, DataTransNativeMethods.ProxyEvtNotify evtNotify)
        {
            #region 记录日志
            var request = default(DataCenterHandleQueryWorkSheetRequest);
            var currentHandler = default(EventHandler<DataCenterHandleQueryWorkSheetEventArgs>);
            var replyRes = 0;
            var isSuccess = false;
            #endregion
            try
            {
                var isFailure = false;
                var cmd = InteropHelper.PtrToStructure<DataTransNativeMethods.CmdCommonQueryworksheet>(evtNotify.data);
                var pos = cmd.Position;
                var commPos = CommportGenericNativeDefine.TubePosition.Empty;
                commPos.Shelfno = pos.CarrierNo;
                commPos.Tubeno = pos.TubeNo;
                commPos.ShelfCode = pos.CarrierCode;
                commPos.RackIdentifier = pos.CarrierIdentifier;

                var generalParams = cmd.GetExtra1();

                request = new DataCenterHandleQueryWorkSheetRequest(true, false,
                    cmd.SampleId, cmd.Serialno, commPos, cmd.SampleItemType, generalParams, cmd.Reserve2);
                
                currentHandler = this.QueryWorkSheet;

                if (null == currentHandler)
                {
                    var ack = DataTransNativeMethods.AckCommonQueryworksheet.Empty;
                    ack.SampleId = cmd.SampleId;
                    ack.Serialno = cmd.Serialno;
                    ack.AnalyzeMode = String.Empty;
                    ack.St = CommportGenericNativeDefine.CommonValue.COMMONVALUE_FAIL;
                    ack.SetExtra1(cmd.GetExtra1());
                    replyRes = this.DataCenterReplyCommonWorklist(handle, ref ack);
                    isFailure = isFailure || !(replyRes == 1);
                }
                else
                {
                    DelegateHelper.RaiseEvent(currentHandler, this,
                        new DataCenterHandleQueryWorkSheetEventArgs(request));
                }

                isSuccess = !isFailure;
            }// try
            finally
            {
                var handlerIsNull = null == currentHandler;
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess || handlerIsNull,
                        "{0}:fail or unexpected, handle is {1}, evtNotify is {2}, request is {3}, currentHandler is {4}, replyRes is {5}.",
                        "DataCenterHandle.OnQueryWorkSheetListRequest",
                        handle,
                        evtNotify,
                        request,
                        currentHandler,
                        replyRes);
            }//finally
        }

        /// <summary>
        /// Multi-worksheet query. The request holds only the serial number and the search
        /// condition. Without a subscriber, the reply is an otherwise empty acknowledgement with St
        /// set to COMMONVALUE_FAIL.
        /// </summary>
        private void OnCommonQueryWorkSheetListMultiRequest(IntPtr handle, DataTransNativeMethods.ProxyEvtNotify evtNotify)
        {
            #region 记录日志
            var request = default(DataCenterHandleQueryWorkSheetMultiRequest);
            var currentHandler = default(EventHandler<DataCenterHandleQueryWorkSheetMultiEventArgs>);
            var replyRes = 0;
            var isSuccess = false;
            #endregion
            try
            {
                var isFailure = false;
                var cmd = InteropHelper.PtrToStructure<DataTransNativeMethods.CmdCommonQueryworksheetMulti>(evtNotify.data);
                
                request = new DataCenterHandleQueryWorkSheetMultiRequest(cmd.Serialno, cmd.WorksheetCondition);

                currentHandler = this.QueryWorkSheetMulti;

                if (null == currentHandler)
                {
                    var ack = DataTransNativeMethods.AckCommonQueryworksheetMulti.Empty;
                    ack.St = CommportGenericNativeDefine.CommonValue.COMMONVALUE_FAIL;
                    replyRes = this.DataCenterReplyCommonWorklistMulti(handle, ref ack);
                    isFailure = isFailure || !(replyRes == 1);
                }
                else
                {
                    DelegateHelper.RaiseEvent(currentHandler, this,
                        new DataCenterHandleQueryWorkSheetMultiEventArgs(request));
                }

                isSuccess = !isFailure;
            }// try
            finally
            {
                var handlerIsNull = null == currentHandler;
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess || handlerIsNull,
                        "{0}:fail or unexpected, handle is {1}, evtNotify is {2}, request is {3}, currentHandler is {4}, replyRes is {5}.",
                        "DataCenterHandle.OnQueryWorkSheetListRequest",
                        handle,
                        evtNotify,
                        request,
                        currentHandler,
                        replyRes);
            }//finally

        }

        /// <summary>
        /// Forwards a worksheet state change to WorkSheetStateChange subscribers. No reply goes
        /// back to the native side, so replyRes stays 0 in the log. A missing subscriber is logged.
        /// </summary>
        private void OnNotifyWorkSheetStateRequest(IntPtr handle, DataTransNativeMethods.ProxyEvtNotify evtNotify)
        {
            #region 记录日志
            var request = default(DataCenterHandleNotifyWorkSheetChangeRequest);
            var currentHandler = default(EventHandler<DataCenterHandleNotifyWorkSheetChangeEventArgs>);
            var replyRes = 0;
            var isSuccess = false;
            #endregion
            try
            {
                var isFailure = false;
                var cmd = InteropHelper.PtrToStructure<DataTransNativeMethods.EvtNotifyWorksheetChange>(evtNotify.data);
                var workSheetState = cmd.WorksheetInfo;
                request = new DataCenterHandleNotifyWorkSheetChangeRequest(workSheetState);
                currentHandler = this.WorkSheetStateChange;

                if (null != currentHandler)
                {
                    DelegateHelper.RaiseEvent(currentHandler, this,
                        new DataCenterHandleNotifyWorkSheetChangeEventArgs(request));
                }

                isSuccess = !isFailure;
            }// try
            finally
            {
                var handlerIsNull = null == currentHandler;

                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess || handlerIsNull,
                        "{0}:fail or unexpected, handle is {1}, evtNotify is {2}, request is {3}, currentHandler is {4}, replyRes is {5}.",
                        "DataCenterHandle.OnQueryWorkSheetListRequest",
                        handle,
                        evtNotify,
                        request,
                        currentHandler,
                        replyRes);
            }//finally
        }

        /// <summary>
        /// The smear payload is marshalled only when someone subscribes. isSuccess is set only
        /// after the handler returns, so a missing subscriber and a throwing handler are both
        /// logged.
        /// </summary>
        private void OnEvtSmearResultArrived(IntPtr handle, DataTransNativeMethods.ProxyEvtNotify evtNotify)
        {
            #region 记录日志
            var currentHandler = default(EventHandler<DataCenterHandleSmearResultArrivedEventArgs>);
            var smear = DataTransNativeMethods.EvtSmearResult.Empty;
            var isSuccess = false;
            #endregion
            try
            {
                currentHandler = this.SmearResultArrived;

                if (null == currentHandler)
                {
                    return;
                }

                smear = InteropHelper.PtrToStructure<DataTransNativeMethods.EvtSmearResult>(evtNotify.data);
                currentHandler(this, new DataCenterHandleSmearResultArrivedEventArgs(smear));
                isSuccess = true;
            }// try
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "{0}:fail, handle is {1}, evtNotify is {2}, currentHandler is {3}, evt is {4}, isSuccess is {5}.",
                        "DataCenterHandle.OnEvtSmearResultArrived", 
                        handle, 
                        evtNotify,
                        currentHandler, 
                        smear, 
                        isSuccess);
                }
            }//finally
        }

        /// <summary>
        /// Marshals the A1C capability payload and raises A1cIvdCapabilityArrived. It logs whenever
        /// it does not finish, including when nobody subscribes.
        /// </summary>
        private void OnA1cCapabilityArrived(IntPtr handle, DataTransNativeMethods.ProxyEvtNotify evtNotify)
        {
            #region 记录日志
            var currentHandler = default(EventHandler<DataCenterHandleA1cIvdCapabilityArrivedEventArgs>);
            var evt = DataTransNativeMethods.EvtA1cIvdCapability.Empty;
            var isSuccess = false;
            #endregion
            try
            {
                currentHandler = this.A1cIvdCapabilityArrived;

                if (null == currentHandler)
                {
                    return;
                }

                evt = InteropHelper.PtrToStructure<DataTransNativeMethods.EvtA1cIvdCapability>(evtNotify.data);
                currentHandler(this, new DataCenterHandleA1cIvdCapabilityArrivedEventArgs(evt));
                isSuccess = true;
            }//try
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "{0}:fail, handle is {1}, evtNotify is {2}, currentHandler is {3}, evt is {4}, isSuccess is {5}.", 
                    "DataCenterHandle.OnA1cCapabilityArrived", 
                    handle, evtNotify, currentHandler, evt, isSuccess);
            }//finally
        }

        /// <summary>
        /// Every QC single-set notification gets an answer: the finally block always calls
        /// DataCenterReplyUpdateQCSingleSet. The reply is OK only if a subscriber existed and the
        /// handler finished within LongTimeHandleThreshold. For example, a handler that ran past
        /// the threshold still leads to a failure reply. Without a subscriber, qclj stays Empty,
        /// and those empty fields are what the reply echoes.
        /// </summary>
        private void OnUpdateQCSingleSetArrived(IntPtr handle, DataTransNativeMethods.ProxyEvtNotify evtNotify)
        {
            #region 记录日志
            var watch = new Stopwatch();
            var currentHandler = default(EventHandler<DataCenterHandleBloodQcSingleSetArrivedEventArgs>);
            
            var qclj = DataTransNativeMethods.CmdSetCommonQcLjSingleFile.Empty;
            #endregion
            try
            {
                watch.Start();

                currentHandler = this.QCSingleSetArrivedUnsafe;

                if (null == currentHandler)
                {
                    return;
                }

                qclj = InteropHelper.PtrToStructure<DataTransNativeMethods.CmdSetCommonQcLjSingleFile>(evtNotify.data);
                currentHandler(this, new DataCenterHandleBloodQcSingleSetArrivedEventArgs(qclj));
            }// try
            finally
            {
                watch.Stop();
                var usedTime = watch.ElapsedMilliseconds;

                var isFailure = (null == currentHandler) || (usedTime >= CommportHandleConst.LongTimeHandleThreshold);

                // Logged on every notification, whatever the outcome. The second format argument
                // is the OK flag later passed to the reply.
                GenericLogger<TraceLogger>.RecordInfo("{0}:{1}, handle is {2}, evtNotify is {3}, usedTime is {4}, evt is {5}.", 
                    "DataCenterHandle.OnUpdateQCSingleSetArrived", !isFailure, 
                    handle, 
                    evtNotify,
                    usedTime,
                    qclj);
                
                this.DataCenterReplyUpdateQCSingleSet(qclj, !isFailure);
            }//finally
        }

        /// <summary>
        /// Builds the acknowledgement for a QC single-set update from the command. The file number
        /// is stored as text in Reserve3, and serial number and all four reserves are copied over.
        /// St is set to the caller's isOK. The result is true when the native reply returns 1, and
        /// every call is logged.
        /// </summary>
        public Boolean DataCenterReplyUpdateQCSingleSet(DataTransNativeMethods.CmdSetCommonQcLjSingleFile cmd, Boolean isOK)
        {
            var replyRes = 0;
            var isSuccess = false;
            try
            {
                using (var accessor = this.GetUseHandleAccessor())
                {
                    // cmd is a value parameter, so this Reserve3 change stays inside the method.
                    // It matters only because the next lines copy Reserve3 into the ack.
                    cmd.Reserve3 = cmd.FileNo.ToString();
                    var ack = DataTransNativeMethods.AckSetCommonQcLjSingleFile.Empty;
                    ack.SerialNo = cmd.SerialNo;
                    ack.Reserve1 = cmd.Reserve1;
                    ack.Reserve2 = cmd.Reserve2;
                    ack.Reserve3 = cmd.Reserve3;
                    ack.Reserve4 = cmd.Reserve4;
                    ack.St = isOK;//流式接口，由上位机回复
                    replyRes = this.DataCenterReplyUpdateQCSingleSet(accessor.Handle, ref ack);
                    isSuccess = (replyRes == 1);

                    return isSuccess;
                }
            }// try
            finally
            {
               GenericLogger<TraceLogger>.RecordInfo(
                    "{0}:{3}, cmd is {1}, isOK is {2}, res is {4}.", 
                   "DataCenterReplyUpdateQCSingleSet", 
                   cmd, 
                   isOK, 
                   isSuccess,
                   replyRes);
            }//finally
        }

        /// <summary>
        /// Runs inside the native CTR callback. The ref struct is passed to the event args, and
        /// subscribers are invoked directly on the callback's thread. A missing subscriber or a run
        /// longer than the threshold is logged. No result goes back to native code.
        /// </summary>
        private void HandleCtrArrivedUnsafe(IntPtr handle, ref DataTransNativeMethods.EvtBloodCtr ctr)
        {
            #region 记录日志
            var watch = new Stopwatch();
            var currentHandler = default(EventHandler<DataCenterHandleBloodCtrArrivedEventArgs>);
            #endregion
            try
            {
                watch.Start();

                currentHandler = this.BloodCtrArrivedUnsafe;

                if (null == currentHandler)
                {
                    return;
                }

                currentHandler(this, new DataCenterHandleBloodCtrArrivedEventArgs(ctr));
            }// try
            finally
            {
                watch.Stop();
                var usedTime = watch.ElapsedMilliseconds;

                var isFailure = (null == currentHandler) || (usedTime >= CommportHandleConst.LongTimeHandleThreshold);

                if (isFailure)
                {
                   GenericLogger<TraceLogger>.RecordInfo(
                        "{0}:unexpected, handle is {1}, currentHandler is {2}, usedTime is {3}.",
                        "DataCenterHandle.HandleCtrArrivedUnsafe",
                        handle,
                        currentHandler,
                        usedTime);
                }
            }//finally
        }

        /// <summary>
        /// QC-result counterpart of HandleCtrArrivedUnsafe, with the same direct invocation, timing
        /// and logging.
        /// </summary>
        private void HandleQcrArrivedUnsafe(IntPtr handle, ref DataTransNativeMethods.EvtBloodQcr qcr)
        {
            #region 记录日志
            var watch = new Stopwatch();
            var currentHandler = default(EventHandler<DataCenterHandleBloodQcrArrivedEventArgs>);
            #endregion
            try
            {
                watch.Start();

                currentHandler = this.BloodQcrArrivedUnsafe;

                if (null == currentHandler)
                {
                    return;
                }

                currentHandler(this, new DataCenterHandleBloodQcrArrivedEventArgs(qcr));
            }// try
            finally
            {
                watch.Stop();
                var usedTime = watch.ElapsedMilliseconds;

                var isFailure = (null == currentHandler) || (usedTime >= CommportHandleConst.LongTimeHandleThreshold);

                if (isFailure)
                {
                   GenericLogger<TraceLogger>.RecordInfo(
                        "{0}:unexpected, handle is {1}, currentHandler is {2}, usedTime is {3}.",
                        "DataCenterHandle.HandleQcrArrivedUnsafe",
                        handle,
                        currentHandler,
                        usedTime);
                }
            }//finally
        }

        /// <summary>
        /// CRP-result callback. It passes the struct to BloodCRPArrivedUnsafe subscribers and logs
        /// a missing subscriber or a slow run.
        /// </summary>
        private void HandleCrpArrivedUnsafe(IntPtr handle, ref DataTransNativeMethods.CtrCRP crp)
        {
            #region 记录日志
            var watch = new Stopwatch();
            var currentHandler = default(EventHandler<DataCenterHandleBloodCRPArrivedEventArgs>);
            #endregion
            try
            {
                watch.Start();

                currentHandler = this.BloodCRPArrivedUnsafe;

                if (null == currentHandler)
                {
                    return;
                }

                currentHandler(this, new DataCenterHandleBloodCRPArrivedEventArgs(crp));
            }//try
            finally
            {
                watch.Stop();
                var usedTime = watch.ElapsedMilliseconds;

                var isFailure = (null == currentHandler) || (usedTime >= CommportHandleConst.LongTimeHandleThreshold);

                if (isFailure)
                {
                   GenericLogger<TraceLogger>.RecordInfo(
                       "{0}:unexpected, handle is {1}, currentHandler is {2}, usedTime is {3}.",
                       "DataCenterHandle.HandleCrpArrivedUnsafe", 
                       handle,
                       currentHandler,
                       usedTime);
                }
            }//finally
        }

        /// <summary>
        /// CRP quality-control callback, with the same pattern as the other struct-based result
        /// callbacks.
        /// </summary>
        private void HandleCrpQcrArrivedUnsafe(IntPtr handle, ref DataTransNativeMethods.EvtQcCrpr crpqcr)
        {
            #region 记录日志
            var watch = new Stopwatch();
            var currentHandler = default(EventHandler<DataCenterHandleCrpQcrArrivedEventArgs>);
            #endregion
            try
            {
                watch.Start();

                currentHandler = this.CrpQcrArrivedUnsafe;

                if (null == currentHandler)
                {
                    return;
                }

                currentHandler(this, new DataCenterHandleCrpQcrArrivedEventArgs(crpqcr));
            }//try
            finally
            {
                watch.Stop();
                var usedTime = watch.ElapsedMilliseconds;

                var isFailure = (null == currentHandler) || (usedTime >= CommportHandleConst.LongTimeHandleThreshold);

                if (isFailure)
                {
                   GenericLogger<TraceLogger>.RecordInfo(
                       "{0}:unexpected, handle is {1}, currentHandler is {2}, usedTime is {3}.",
                       "DataCenterHandle.HandleCtrQcrArrivedUnsafe", 
                       handle,
                       currentHandler,
                       usedTime);
                }
            }//finally
        }

        /// <summary>
        /// Native serial-confirmation callback. The integer it returns tells native code whether to
        /// accept the instrument: 1 accepts, 0 rejects. A missing subscriber and a non-critical
        /// exception both give 1, so only an explicit SerialnoValid of false rejects. Critical
        /// exceptions are rethrown into the caller.
        /// </summary>
        private Int32 HandleConfirmIvdSerialno(IntPtr handle, ref CommportGenericNativeDefine.IvdSerialno ivdSerialno)
        {
            #region 记录日志
            var currentHandler = default(EventHandler<DataCenterHandleConfirmIvdSerialnoEventArgs>);
            var args = new DataCenterHandleConfirmIvdSerialnoEventArgs(String.Empty);
            var serialno = String.Empty;
            #endregion
            try
            {
                var isValueLocked = false;
                try
                {
                    Monitor.Enter(this, ref isValueLocked);

                    // An empty serial with Reserve1 equal to "get" is a request for this
                    // instance's own serial number, not a confirmation. The value is written into
                    // the ref struct and 1 is returned, without touching activeIvds or raising the
                    // event. A null serial does not match String.Empty, so it takes the normal
                    // path.
                    if (ivdSerialno.Serialno == String.Empty && ivdSerialno.Reserve1 == "get")
                    {
                        ivdSerialno.Serialno = this.serialNo;
                        return 1;
                    }

                    serialno = ivdSerialno.Serialno;

                    // The Contains check keeps the list free of duplicates. A serial "A" confirmed
                    // twice appears once, and the event is still raised both times.
                    if (!this.activeIvds.Contains(serialno))
                    {
                        this.activeIvds.Add(ivdSerialno.Serialno);
                    }
                }
                finally
                {
                    if (isValueLocked)
                    {
                        Monitor.Exit(this);
                    }
                }

                // The subscriber is read and the event raised after the monitor is released, so a
                // slow handler does not block ActiveIvds readers.
                currentHandler = this.ConfirmIvdSerialno;

                if (null == currentHandler)
                {
                    return 1;
                }

                args.Serialno = serialno;
                DelegateHelper.RaiseEvent(currentHandler, this, args);

                return (args.SerialnoValid) ? 1 : 0;
            }// try
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return 1;
            }// catch
            finally
            {
               // Logs whenever no subscriber was read, which includes every "get" request, since
               // that path returns before the read.
               GenericLogger<TraceLogger>.RecordInfoIf(null == currentHandler, "{0}:unexpected, currentHandler is {1},ivdSerialno is {2}.", 
                    "DataCenterHandle.HandleConfirmIvdSerialno", currentHandler, ivdSerialno);
            }//finally
        }

        /// <summary>
        /// Raw-pointer QC callback. A zero pointer returns right away. The payload is marshalled
        /// with Marshal.PtrToStructure only when a subscriber exists. A zero pointer, a missing
        /// subscriber or a slow run is logged.
        /// </summary>
        private void HandleCommonQcrArrivedUnSafe(IntPtr handle, IntPtr evt)
        {
            #region 记录日志
            var watch = new Stopwatch();
            var currentHandler = default(EventHandler<DataCenterHandleCommonQcrArrivedEventArgs>);
            #endregion
            try
            {
                watch.Start();

                if (IntPtr.Zero == evt)
                {
                    return;
                }

                currentHandler = this.CommonQcrArrivedUnsafe;

                if (null == currentHandler)
                {
                    return;
                }

                var evtQcr = (DataTransNativeMethods.EvtCommonQcr)Marshal.PtrToStructure(evt, typeof(DataTransNativeMethods.EvtCommonQcr));
                currentHandler(this, new DataCenterHandleCommonQcrArrivedEventArgs(evtQcr));
            }// try
            finally
            {
                watch.Stop();
                var usedTime = watch.ElapsedMilliseconds;

                var isFailure = (IntPtr.Zero == evt) || (null == currentHandler) || (usedTime >= CommportHandleConst.LongTimeHandleThreshold);

                if (isFailure)
                {
                   GenericLogger<TraceLogger>.RecordInfo(
                       "{0}:unexpected, handle is {1}, currentHandler is {2}, usedTime is {3}.",
                       "DataCenterHandle.HandleCommonQcrArrivedUnSafe", 
                       handle,
                       currentHandler,
                       usedTime);
                }
            }//finally
        }

        /// <summary>
        /// Raw-pointer CTR counterpart of HandleCommonQcrArrivedUnSafe. It marshals into
        /// EvtCommonCtr and raises CommonCtrArrivedUnsafe with the same guards and logging.
        /// </summary>
        private void HandleCommonCtrArrivedUnSafe(IntPtr handle, IntPtr evt)
        {
            #region 记录日志
            var watch = new Stopwatch();
            var currentHandler = default(EventHandler<DataCenterHandleCommonCtrArrivedEventArgs>);
            #endregion
            try
            {
                watch.Start();

                if (IntPtr.Zero == evt)
                {
                    return;
                }

                currentHandler = this.CommonCtrArrivedUnsafe;

                if (null == currentHandler)
                {
                    return;
                }

                var evtCtr = (DataTransNativeMethods.EvtCommonCtr)Marshal.PtrToStructure(evt, typeof(DataTransNativeMethods.EvtCommonCtr));
                var info = evtCtr.Info;

                currentHandler(this, new DataCenterHandleCommonCtrArrivedEventArgs(evtCtr));
            }// try
            finally
            {
                watch.Stop();
                var usedTime = watch.ElapsedMilliseconds;
                var isFailure = (IntPtr.Zero == evt) || (null == currentHandler) || (usedTime >= CommportHandleConst.LongTimeHandleThreshold);

                if (isFailure)
                {
                   GenericLogger<TraceLogger>.RecordInfo(
                       "{0}:unexpected, handle is {1}, currentHandler is {2}, usedTime is {3}.",
                       "DataCenterHandle.HandleCommonCtrArrivedUnSafe", 
                       handle,
                       currentHandler,
                       usedTime);
                }
            }//finally
        }

        /// <summary>
        /// A1C result callback. It passes the struct to BloodA1cArrivedUnsafe subscribers and logs
        /// a missing subscriber or a slow run.
        /// </summary>
        private void HandleA1cArrivedUnSafe(IntPtr handle, ref DataTransNativeMethods.EvtA1cCtr evt)
        {
            #region 记录日志
            var watch = new Stopwatch();
            var currentHandler = default(EventHandler<DataCenterHandleBloodA1cArrivedEventArgs>);
            #endregion
            try
            {
                watch.Start();

                currentHandler = this.BloodA1cArrivedUnsafe;

                if (null == currentHandler)
                {
                    return;
                }

                currentHandler(this, new DataCenterHandleBloodA1cArrivedEventArgs(evt));
            }// try
            finally
            {
                watch.Stop();
                var usedTime = watch.ElapsedMilliseconds;

                var isFailure = (null == currentHandler) || (usedTime >= CommportHandleConst.LongTimeHandleThreshold);

                if (isFailure)
                {
                   GenericLogger<TraceLogger>.RecordInfo(
                       "{0}:unexpected, handle is {1}, currentHandler is {2}, usedTime is {3}.",
                       "DataCenterHandle.HandleA1cArrivedUnSafe", 
                       handle,
                       currentHandler,
                       usedTime);
                }
            }//finally
        }

        #region 结果接口
        /// <summary>
        /// 回复工作列表
        /// </summary>
        /// <param name="handle">句柄</param>
        /// <param name="ack">工作列表的应答数据</param>
        /// <returns>成功返回 1</returns>
        protected abstract Int32 DataCenterReplyCommonWorklist(IntPtr handle, ref DataTransNativeMethods.AckCommonQueryworksheet ack);

        /// <summary>
        /// Called by ReplyWorkSheetMulti when the ack status is COMMONVALUE_YES, and by the
        /// multi-query handler for its failure reply. Callers treat 1 as success.
        /// </summary>
        protected abstract Int32 DataCenterReplyCommonWorklistMulti(IntPtr handle, ref DataTransNativeMethods.AckCommonQueryworksheetMulti ack);

        /// <summary>
        /// Used by ReplyWorkSheetMulti for any ack status other than COMMONVALUE_YES.
        /// </summary>
        protected abstract Int32 DataCenterReplyCommonWorklistMultiData(IntPtr handle, ref DataTransNativeMethods.AckCommonQueryworksheetMulti ack);

        /// <summary>
        /// 回复工作列表，异步
        /// </summary>
        /// <param name="handle">句柄</param>
        /// <param name="evt">工作列表的应答数据</param>
        /// <returns>成功返回 1</returns>
        protected abstract Int32 DataCenterAsyncReplyQueryWorklist(IntPtr handle, ref DataTransNativeMethods.EvtQueryWorkSheet evt);
        
        /// <summary>
        /// 回复工作列表，需转换
        /// </summary>
        /// <param name="handle">句柄</param>
        /// <param name="ack">工作列表的应答数据</param>
        /// <returns>成功返回 1</returns>
        protected abstract Int32 DataCenterReplyQueryWorklist(IntPtr handle, ref DataTransNativeMethods.AckQueryworksheet ack);
        
        /// <summary>
        /// 回复查询仪器参数状态
        /// </summary>
        /// <param name="handle">句柄</param>
        /// <param name="ack">应答数据</param>
        /// <returns>成功返回 1</returns>
        protected abstract Int32 DataCenterReplyQueryParamResult(IntPtr handle, ref DataTransNativeMethods.AckQueryparam ack);

        /// <summary>
        /// Returns 1 when the call went through. UpdateQCLJSingalSet also requires the filled ack
        /// to say COMMONVALUE_OK.
        /// </summary>
        protected abstract Int32 DataCenterUpdateQCSingleSet(IntPtr handle, ref DataTransNativeMethods.CmdSetQcLjSingleFile cmd, ref CommportGenericNativeDefine.AckCommon ack);

        /// <summary>
        /// Receives a pointer to an unmanaged copy of the command. The memory is valid only while
        /// DataCenterUpdateCommonQCSet's using block is open.
        /// </summary>
        protected abstract Int32 DataCenterUpdateCommonQCSet(IntPtr handle, IntPtr ptr, ref DataTransNativeMethods.AckSetCommonQcLjSingleFile ack);

        /// <summary>
        /// Sends the QC single-set acknowledgement built by DataCenterReplyUpdateQCSingleSet. A
        /// return of 1 counts as success.
        /// </summary>
        protected abstract Int32 DataCenterReplyUpdateQCSingleSet(IntPtr handle, ref DataTransNativeMethods.AckSetCommonQcLjSingleFile ack);

        /// <summary>
        /// Fills the CRP correction ack. CorrectCrpResult needs both a return of 1 and an OK
        /// status.
        /// </summary>
        protected abstract Int32 DataCenterCorrectCrpResult(IntPtr handle, ref DataTransNativeMethods.CmdCorrectCrp cmd, ref DataTransNativeMethods.AckCorrectCrp ack);

        /// <summary>
        /// Native time sync for the given handle. The public overload treats 1 as success.
        /// </summary>
        protected abstract Int32 DataCenterSynchronizeTime(IntPtr handle);

        /// <summary>
        /// Native confirmation of a CTR result. Callers treat 1 as success.
        /// </summary>
        protected abstract Int32 DataCenterConfirmCtrResult(IntPtr handle, ref DataTransNativeMethods.EvtConfirmCtrResult evtConfirmCtrResult);
        
        /// <summary>
        /// Native confirmation of a QCR result. Callers treat 1 as success.
        /// </summary>
        protected abstract Int32 DataCenterConfirmQcrResult(IntPtr handle, ref DataTransNativeMethods.EvtConfirmQcrResult evtConfirmQcrResult);

        /// <summary>
        /// Native push of QC control status. The public wrapper returns true only for 1.
        /// </summary>
        protected abstract Int32 DataCenterSynchronizeQCOutOfControlStatus(IntPtr handle, ref DataTransNativeMethods.EvtCommonQCControlStatus evtCommonQCControlStatus );

        /// <summary>
        /// Fills a NetStateEvt. Both GetNetStateUnsafe and GetVersionStatusSafe read from this
        /// single call, and a result other than 1 makes each fall back to its default.
        /// </summary>
        protected abstract Int32 DataCenterGetNetstate(IntPtr handle, ref CommportGenericNativeDefine.NetStateEvt state);
        #endregion

        #region 必须子类实现的方法
        /// <summary>
        /// 打开通道
        /// </summary>
        /// <param name="args">打开参数</param>
        /// <param name="callbackConfirmIvdSerialno">确认仪器序列号的回调函数</param>
        /// <returns>成功返回通道句柄</returns>
        internal abstract IntPtr DataCenterOpen(Object[] args, CommportGenericNativeDefine.CallbackConfirmIvdSerialno callbackConfirmIvdSerialno);
        /// <summary>
        /// 注册Ctr数据到达通知
        /// </summary>
        /// <param name="callbackCtrArrived">注册的回调函数</param>
        internal abstract void DataCenterRegisterCtrArrivedNotify(IntPtr dataCenterOpened, DataTransNativeMethods.CallbackDataCenterNotifyCtrArrived callbackCtrArrived);
        /// <summary>
        /// 注册QC数据到达通知
        /// </summary>
        /// <param name="callbackQcrArrived">注册的回调函数</param>
        internal abstract void DataCenterRegisterQCRArrivedNotify(IntPtr dataCenterOpened, DataTransNativeMethods.CallbackDataCenterNotifyQCRArrived callbackQcrArrived);
        /// <summary>
        /// Registers the CRP callback on the opened channel. CreateHandle calls all seven register
        /// methods before it starts the receiver.
        /// </summary>
        internal abstract void DataCenterRegisterCRPArrivedNotify(IntPtr dataCenterOpened, DataTransNativeMethods.CallbackDataCenterNotifyCRPArrived callbackCrpArrived);
        /// <summary>
        /// Registers the CRP quality-control callback, passing the delegate field that keeps it
        /// reachable.
        /// </summary>
        internal abstract void DataCenterRegisterCRPQCRArrivedNotify(IntPtr dataCenterOpened, DataTransNativeMethods.CallbackDataCenterNotifyCRPQCRArrived callbackCrpqcrArrived);
        /// <summary>
        /// Registers the raw-pointer common CTR callback.
        /// </summary>
        internal abstract void DataCenterRegisterCommonCtrArrivedNotify(IntPtr dataCenterOpened, DataTransNativeMethods.CallbackDataCenterNotifyCommonCtrArrived callbackCommonCtrArrived);
        /// <summary>
        /// Registers the raw-pointer common QCR callback.
        /// </summary>
        internal abstract void DataCenterRegisterCommonQcrArrivedNotify(IntPtr dataCenterOpened, DataTransNativeMethods.CallbackDataCenterNotifyCommonQcrArrived callbackCommonQcrArrived);
        /// <summary>
        /// Registers the A1C result callback.
        /// </summary>
        internal abstract void DataCenterRegisterA1CCtrArrivedNotify(IntPtr datacenterOpend, DataTransNativeMethods.CallbackDataCenterNotifyA1CCtrArrived callbackA1cCtrArrived);
        /// <summary>
        /// 关闭通道
        /// </summary>
        /// <param name="handle">通道句柄</param>
        protected abstract void DataCenterClose(IntPtr handle);
        /// <summary>
        /// 唤醒消息队列同步
        /// </summary>
        /// <param name="handle">通道句柄</param>
        protected abstract void DataCenterWakeIVDEvt(IntPtr handle);
        /// <summary>
        /// 获取仪器通知
        /// </summary>
        /// <param name="handle">通道句柄</param>
        /// <returns></returns>
        protected abstract IntPtr DataCenterGetIVDNotify(IntPtr handle);
        /// <summary>
        /// 释放与Evt相关的内存
        /// </summary>
        /// <param name="notifyptr"></param>
        protected abstract void DataCenterReleaseIVDEvtNotify(IntPtr notifyptr);
        #endregion
        #region 回复仪器请求以同步数据
        /// <summary>
        /// 回复工作列表请求
        /// </summary>
        /// <param name="ack">确认信息</param>
        /// <returns>成功返回1</returns>
        protected abstract Int32 DataCenterReplyQueryWorkListRequest(IntPtr handle, ref CommportGenericNativeDefine.AckCommon ack);
        #endregion
    }
}
