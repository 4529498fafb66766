/*
 * Wraps a native instrument data-transfer handle. Subclasses supply the raw open, close and
 * per-message native calls, and this class adds uniform success checks, failure tracing and a
 * background receive thread. Each public operation borrows the handle through GetUseHandleAccessor
 * for one native call, counts a return of exactly 1 as success and traces its arguments and raw
 * code otherwise. CreateHandle opens the native server and starts a thread running ReceiveLoop,
 * which fetches notifications, dispatches four event types to handlers and releases each
 * notification. OnClosing stops that thread by setting the exit signal, waking the native side and
 * joining, and DestroyHandle closes the native handle.
 */
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Libcommport
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Diagnostics;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Every native call goes through one of the protected abstract methods at the end. This class
    /// keeps the receive thread and the request/reply bookkeeping. Inbound QC-set and
    /// CRP-correction requests surface as events, and subscribers answer them through the matching
    /// Reply methods.
    /// </summary>
    public abstract class IvdHandle : CommportHandleBase
    {
        /************************************************************************/
        /*  private data                                                        */
        /************************************************************************/

        private delegate void HandleProxyNotifyAction(IntPtr handle, DataTransNativeMethods.ProxyEvtNotify evtNotify);

        /// <summary>
        /// Thread running ReceiveLoop for the current native handle. It is null when no receiver is
        /// running, and CreateHandle treats non-null as a reason to refuse a second open.
        /// </summary>
        private Thread receiver;
        /// <summary>
        /// ReceiveLoop checks this once per iteration, and OnClosing sets it to end the loop. It is
        /// created before the thread starts and cleared only after the join, so it stays set for as
        /// long as the loop it belongs to is running under a normal open and close.
        /// </summary>
        private ManualResetEvent receiverExitSignal;
        
        /************************************************************************/
        /*  public event                                                        */
        /************************************************************************/
        private EventHandler<IvdHandleUpdateQCSingleSetEventArgs> updateQCSingleSetEvent;

        /// <summary>
        /// Backing field for UpdateCommonQCSingleSet. OnUpdateCommonQCSingleSet reads it once into
        /// a local before raising.
        /// </summary>
        private EventHandler<IvdHandleUpdateCommonQCSingleSetEventArgs> updateCommonQCSingleSetEvent;

        /// <summary>
        /// Backing field for CorrectCrpRequest, read the same way by OnCorrectCrpResultRequest.
        /// </summary>
        private EventHandler<IvdHandleCorrectCrpRequestEventArgs> correctCrpRequestEvent;

        /// <summary>
        /// 更新定值的qc文件
        /// </summary>
        public event EventHandler<IvdHandleUpdateQCSingleSetEventArgs> UpdateQCSingleSet
        {
            // Explicit accessors over a private field let the raise site on the receive thread
            // copy the current delegate and test it for subscribers.
            add { updateQCSingleSetEvent += value; }
            remove { updateQCSingleSetEvent -= value; }
        }

        /// <summary>
        /// 更新定值的qc文件
        /// </summary>
        public event EventHandler<IvdHandleUpdateCommonQCSingleSetEventArgs> UpdateCommonQCSingleSet
        {
            // Same pattern as UpdateQCSingleSet, for the common QC format.
            add { updateCommonQCSingleSetEvent += value; }
            remove { updateCommonQCSingleSetEvent -= value; }
        }

        /// <summary>
        /// CRP结果校正请求
        /// </summary>
        public event EventHandler<IvdHandleCorrectCrpRequestEventArgs> CorrectCrpRequest
        {
            // Subscribers receive a CmdCorrectCrp and answer through ReplyCorrectCrp. The event is
            // raised on the receive thread, not on the thread that opened the handle.
            add { correctCrpRequestEvent += value; }
            remove { correctCrpRequestEvent -= value; }
        }

        /************************************************************************/
        /*  public operations                                                   */
        /************************************************************************/

        public bool Open()
        {
            // Forwards an empty argument array to the base Open(object[]) overload.
            return Open(new object[0]);
        }

        /// <summary>
        /// Sends an asynchronous worklist query. A native return of 1 yields the filled AckCommon;
        /// any other return gives null plus a trace entry.
        /// </summary>
        public CommportGenericNativeDefine.AckCommon? QueryWorkSheetAsync(DataTransNativeMethods.CmdAsyncQueryworksheet cmd)
        {
            // Both values are declared before the try so the finally can trace them even when
            // GetUseHandleAccessor or the native call throws. In that case isSuccess stays false,
            // and the failure line is written before the exception propagates.
            int res = 0;
            bool isSuccess = false;
            try
            {
                // The accessor is disposed as soon as the native call returns, so the handle is
                // held only for this one call. Every wrapper below uses the same pattern.
                using (UseHandleAccessor handleAccessor = GetUseHandleAccessor())
                {
                    // Starts from the Empty value so the native side writes into a known initial
                    // ack.
                    CommportGenericNativeDefine.AckCommon ack = CommportGenericNativeDefine.AckCommon.Empty;
                    res = IvdAsyncQueryWorklist(handleAccessor.Handle, ref cmd, ref ack);
                    // Only exactly 1 counts as success. For example, a native return of 2 or -1
                    // still returns null.
                    isSuccess = res == 1;
                    // Example: res 1 returns the ack as the native call filled it. Res 0 returns
                    // null, and the finally traces cmd with res 0.
                    return isSuccess ? ack: (CommportGenericNativeDefine.AckCommon?)null;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "IvdHandle.QueryWorkSheetAsync:fail, cmd is {0}, res is {1}.",
                    cmd,
                    res);
            }
        }

        /// <summary>
        /// Synchronous worklist query. The native call fills AckQueryworksheet in place, and the
        /// result is null unless that call returned exactly 1.
        /// </summary>
        public DataTransNativeMethods.AckQueryworksheet? QueryWorkSheet(DataTransNativeMethods.CmdQueryworksheet cmd)
        {
            int res = 0;
            bool isSuccess = false;
            try
            {
                using (UseHandleAccessor handleAccessor = GetUseHandleAccessor())
                {
                    DataTransNativeMethods.AckQueryworksheet ack = DataTransNativeMethods.AckQueryworksheet.Empty;
                    res = IvdQueryWorklist(handleAccessor.Handle, ref cmd, ref ack);
                    isSuccess = res == 1;
                    return isSuccess ? ack : (DataTransNativeMethods.AckQueryworksheet?)null;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "IvdHandle.QueryWorkSheet:fail, cmd is {0}, res is {1}.",
                    cmd,
                    res);
            }
        }

        /// <summary>
        /// Overload for the common worksheet format, with the same contract. Its failures use the
        /// same message text as the other QueryWorkSheet, so the traced cmd is what tells them
        /// apart.
        /// </summary>
        public DataTransNativeMethods.AckCommonQueryworksheet? QueryWorkSheet(DataTransNativeMethods.CmdCommonQueryworksheet cmd)
        {
            int res = 0;
            bool isSuccess = false;
            try
            {
                using (UseHandleAccessor handleAccessor = GetUseHandleAccessor())
                {
                    DataTransNativeMethods.AckCommonQueryworksheet ack = DataTransNativeMethods.AckCommonQueryworksheet.Empty;
                    res = IvdQueryCommonWorklist(handleAccessor.Handle, ref cmd, ref ack);
                    isSuccess = res == 1;
                    return isSuccess ? ack : (DataTransNativeMethods.AckCommonQueryworksheet?)null;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "IvdHandle.QueryWorkSheet:fail, cmd is {0}, res is {1}.",
                    cmd,
                    res);
            }
        }

        /// <summary>
        /// Tells the peer that a sample has started counting. Returns true only for a native result
        /// of 1, and a thrown exception still leaves a failure trace.
        /// </summary>
        public bool NotifyStartCounting(DataTransNativeMethods.EvtNotifyStartcounting evt)
        {
            int res = 0;
            bool isSuccess = false;
            try
            {
                using (UseHandleAccessor handleAccessor = GetUseHandleAccessor())
                {
                    res = IvdNotifySampleStartCounting(handleAccessor.Handle, ref evt);
                    isSuccess = res == 1;
                    return isSuccess;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "IvdHandle.NotifyStartCounting:fail, evt is {0}, res is {1}.", evt, res);
            }
        }

        /// <summary>
        /// Common-format variant of NotifyStartCounting, routed to IvdNotifyCommonStartCounting
        /// instead.
        /// </summary>
        public bool NotifyStartCounting(DataTransNativeMethods.EvtCommonStartcounting evt)
        {
            int res = 0;
            bool isSuccess = false;
            try
            {
                using (UseHandleAccessor handleAccessor = GetUseHandleAccessor())
                {
                    res = IvdNotifyCommonStartCounting(handleAccessor.Handle, ref evt);
                    isSuccess = res == 1;
                    return isSuccess;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "IvdHandle.NotifyStartCounting:fail, evt is {0}, res is {1}.", evt, res);
            }
        }

        /// <summary>
        /// Sends one blood count result through IvdTransferCountResult. Success means a native
        /// return of exactly 1.
        /// </summary>
        public bool TransferCountResult(DataTransNativeMethods.EvtBloodCtr ctr)
        {
            int res = 0;
            bool isSuccess = false;
            try
            {
                using (UseHandleAccessor handleAccessor = GetUseHandleAccessor())
                {
                    res = IvdTransferCountResult(handleAccessor.Handle, ref ctr);
                    isSuccess = res == 1;
                    return isSuccess;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "IvdHandle.TransferCountResult:fail, ctr is {0}, res is {1}.", ctr, res);
            }
        }

        /// <summary>
        /// Common-format count result, routed to IvdTransferCommonCountResult. Its failure trace
        /// uses the same text as the blood-count overload.
        /// </summary>
        public bool TransferCountResult(DataTransNativeMethods.EvtCommonCtr ctr)
        {
            int res = 0;
            bool isSuccess = false;
            try
            {
                using (UseHandleAccessor handleAccessor = GetUseHandleAccessor())
                {
                    res = IvdTransferCommonCountResult(handleAccessor.Handle, ref ctr);
                    isSuccess = res == 1;
                    return isSuccess;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "IvdHandle.TransferCountResult:fail, ctr is {0}, res is {1}.", ctr, res);
            }
        }

        /// <summary>
        /// Sends an A1c result. Its failure trace reuses the TransferCountResult message text, so
        /// the traced ctr type identifies it.
        /// </summary>
        public bool TransferA1cResult(DataTransNativeMethods.EvtA1cCtr ctr)
        {
            int res = 0;
            bool isSuccess = false;
            try
            {
                using (UseHandleAccessor handleAccessor = GetUseHandleAccessor())
                {
                    res = IvdTransferA1cResult(handleAccessor.Handle, ref ctr);
                    isSuccess = res == 1;
                    return isSuccess;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "IvdHandle.TransferCountResult:fail, ctr is {0}, res is {1}.", ctr,
                    res);
            }
        }

        /// <summary>
        /// Sends the instrument's A1c capability record. Any native return other than 1 is traced
        /// with the capability and the raw code.
        /// </summary>
        public bool TransferA1cCapability(DataTransNativeMethods.EvtA1cIvdCapability capability)
        {
            int res = 0;
            bool isSuccess = false;
            try
            {
                using (UseHandleAccessor handleAccessor = GetUseHandleAccessor())
                {
                    res = IvdTransferA1cCapability(handleAccessor.Handle, ref capability);
                    isSuccess = res == 1;
                    return isSuccess;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "IvdHandle.TransferA1cCapability:fail, ctr is {0}, res is {1}.",
                    capability,
                    res);
            }
        }

        /// <summary>
        /// Answers a request raised through UpdateQCSingleSet, which delivers this same
        /// CmdSetQcLjSingleFile type. The reply echoes the request's SerialNo, and isOK becomes
        /// COMMONVALUE_OK or COMMONVALUE_FAIL in St.
        /// </summary>
        public bool ReplyUpdateQCSingleSet(DataTransNativeMethods.CmdSetQcLjSingleFile cmd, bool isOK)
        {
            int res = 0;
            bool isSuccess = false;
            try
            {
                using (UseHandleAccessor handleAccessor = GetUseHandleAccessor())
                {
                    CommportGenericNativeDefine.AckCommon ack = CommportGenericNativeDefine.AckCommon.Empty;
                    // Copying SerialNo from the incoming command ties this ack to that specific
                    // request. An Empty ack without it would not carry the request's number.
                    ack.SerialNo = cmd.SerialNo;
                    ack.St = isOK ? CommportGenericNativeDefine.CommonValue.COMMONVALUE_OK : CommportGenericNativeDefine.CommonValue.COMMONVALUE_FAIL;
                    res = IvdReplyUpdateQCSingleSetRequest(handleAccessor.Handle, ref ack);
                    isSuccess = res == 1;
                    return isSuccess;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "IvdHandle.ReplyUpdateQCSingleSet:fail, cmd is {0}, isOK is {1}, res is {2}.",
                    cmd,
                    isOK,
                    res);
            }
        }

        /// <summary>
        /// Reply for UpdateCommonQCSingleSet, echoing the command's SerialNo. Unlike
        /// ReplyUpdateQCSingleSet, it builds an AckSetCommonQcLjSingleFile whose St takes the bool
        /// directly rather than a CommonValue.
        /// </summary>
        public bool ReplyUpdateCommonQCSingleSet(DataTransNativeMethods.CmdSetCommonQcLjSingleFile cmd, bool isOK)
        {
            int res = 0;
            bool isSuccess = false;
            try
            {
                using (UseHandleAccessor handleAccessor = GetUseHandleAccessor())
                {
                    var ack = DataTransNativeMethods.AckSetCommonQcLjSingleFile.Empty;
                    ack.SerialNo = cmd.SerialNo;
                    ack.St = isOK;
                    res = IvdReplyUpdateCommonQCSet(handleAccessor.Handle, ref ack);
                    isSuccess = res == 1;
                    return isSuccess;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "IvdHandle.ReplyUpdateQCSingleSet:fail, cmd is {0}, isOK is {1}, res is {2}.",
                    cmd,
                    isOK,
                    res);
            }
        }

        /// <summary>
        /// Answers a CorrectCrpRequest with an ack built by the caller. The cmd is not sent; it
        /// appears only in the failure trace.
        /// </summary>
        public bool ReplyCorrectCrp(DataTransNativeMethods.CmdCorrectCrp cmd, DataTransNativeMethods.AckCorrectCrp ack)
        {
            int res = 0;
            bool isSuccess = false;
            try
            {
                using (UseHandleAccessor handleAccessor = GetUseHandleAccessor())
                {
                    res = IvdReplyCorrectCrpResultRequest(handleAccessor.Handle, ref ack);
                    isSuccess = res == 1;
                    return isSuccess;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "IvdHandle:ReplyCorrectCrp:fail, cmd is {0}, ack is {1}, res is {2}.",
                    cmd,
                    ack,
                    res);
            }
        }

        /// <summary>
        /// Sends the current unit settings through IvdTransferCurrentUnitinfos, with the same rule
        /// that success means a native return of exactly 1.
        /// </summary>
        public bool TransferCurrentUnits(DataTransNativeMethods.EvtCurrentUnitinfo units)
        {
            int res = 0;
            bool isSuccess = false;
            try
            {
                using (UseHandleAccessor handleAccessor = GetUseHandleAccessor())
                {
                    res = IvdTransferCurrentUnitinfos(handleAccessor.Handle, ref units);
                    isSuccess = res == 1;
                    return isSuccess;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "IvdHandle.TransferCurrentUnits:fail, units is {0}, res is {1}.",
                    units,
                    res);
            }

        }

        /// <summary>
        /// Sends a blood QC result. Its failure trace also includes isSuccess, which is false
        /// whenever that line is written.
        /// </summary>
        public bool TransferQCResult(DataTransNativeMethods.EvtBloodQcr qcr)
        {
            int res = 0;
            bool isSuccess = false;
            try
            {
                using (UseHandleAccessor handleAccessor = GetUseHandleAccessor())
                {
                    res = IvdTransferQCResult(handleAccessor.Handle, ref qcr);
                    isSuccess = res == 1;
                    return isSuccess;
                }
            }
            finally
            {
                // RecordInfoIf writes only when its first argument is true, so this line appears
                // only for failures.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "IvdHandle.TransferQCResult:fail, qcr is {0}, res is {1}, isSuccess is {2}.",
                    qcr,
                    res,
                    isSuccess);
            }
        }

        /// <summary>
        /// CRP QC overload, routed to IvdTransferCrpQcResult. Overload resolution on the struct
        /// type picks the native call.
        /// </summary>
        public bool TransferQCResult(DataTransNativeMethods.EvtQcCrpr qcr)
        {
            int res = 0;
            bool isSuccess = false;
            try
            {
                using (UseHandleAccessor handleAccessor = GetUseHandleAccessor())
                {
                    res = IvdTransferCrpQcResult(handleAccessor.Handle, ref qcr);
                    isSuccess = res == 1;
                    return isSuccess;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "IvdHandle.TransferQCResult:fail, qcr is {0}, res is {1}.", qcr, res);
            }
        }

        /// <summary>
        /// Common-format QC overload, routed to IvdTransferCommonQcResult.
        /// </summary>
        public bool TransferQCResult(DataTransNativeMethods.EvtCommonQcr qcr)
        {
            int res = 0;
            bool isSuccess = false;
            try
            {
                using (UseHandleAccessor handleAccessor = GetUseHandleAccessor())
                {
                    res = IvdTransferCommonQcResult(handleAccessor.Handle, ref qcr);
                    isSuccess = res == 1;
                    return isSuccess;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "IvdHandle.TransferQCResult:fail, qcr is {0}, res is {1}.",
                    qcr, res);
            }
        }

        /// <summary>
        /// Queries parameter results. Returns the filled AckQueryparam on a native 1 and null
        /// otherwise.
        /// </summary>
        public DataTransNativeMethods.AckQueryparam? QueryParamResult(DataTransNativeMethods.CmdQueryparamresult cmd)
        {
            int res = 0;
            bool isSuccess = false;
            try
            {
                using (UseHandleAccessor handleAccessor = GetUseHandleAccessor())
                {
                    DataTransNativeMethods.AckQueryparam ack = DataTransNativeMethods.AckQueryparam.Empty;
                    res = IvdQueryParamResult(handleAccessor.Handle, ref cmd, ref ack);
                    isSuccess = res == 1;
                    // Null, rather than the Empty ack, is what callers receive on failure. They
                    // cannot mistake an untouched ack for an answer.
                    return isSuccess ? ack : (DataTransNativeMethods.AckQueryparam?)null;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "IvdHandle.QueryParamResult:fail, cmd is {0}, res is {1}.",
                    cmd,
                    res);
            }
        }

        /// <summary>
        /// Sends a smear result. A false return or a thrown exception both leave a trace with the
        /// result and raw code.
        /// </summary>
        public bool TransferSmearResult(DataTransNativeMethods.EvtSmearResult result)
        {
            int res = 0;
            bool isSuccess = false;
            try
            {
                using (UseHandleAccessor handleAccessor = GetUseHandleAccessor())
                {
                    res = IvdTransferSmearResult(handleAccessor.Handle, ref result);
                    isSuccess = res == 1;
                    return isSuccess;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "IvdHandle.TransferSmearResult:fail, result is {0}, res is {1}.",
                    result,
                    res);
            }
        }

        /// <summary>
        /// Sends a CRP result through IvdTransferCrpResult, using the same success rule and failure
        /// trace as the other transfers.
        /// </summary>
        public bool TransferCrpResult(DataTransNativeMethods.CtrCRP result)
        {
            int res = 0;
            bool isSuccess = false;
            try
            {
                using (UseHandleAccessor handleAccessor = GetUseHandleAccessor())
                {
                    res = IvdTransferCrpResult(handleAccessor.Handle, ref result);
                    isSuccess = res == 1;
                    return isSuccess;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "IvdHandle.TransferCrpResult:fail, result is {0}, res is {1}.", 
                    result,
                    res);
            }
        }

        /************************************************************************/
        /*  protected source code                                               */
        /************************************************************************/

        protected override IntPtr CreateHandle(object[] args)
        {
            // needStart marks that this call got past the already-running check and owns any
            // handle or thread it creates. This way the finally undoes only its own work.
            bool needStart = false;
            IntPtr ptr = IntPtr.Zero;
            Thread currentReceiver = null;
            ManualResetEvent currentReceiverSignal = null;
            bool receiverStartSuccess = false;
            bool isSuccess = false;

            try
            {
                // The fields are snapshotted so the failure trace shows the state found on entry.
                currentReceiver = this.receiver;
                currentReceiverSignal = this.receiverExitSignal;
                // A receiver already exists, so this returns Zero without touching it. needStart
                // stays false, so the finally traces the failure but leaves the running thread and
                // its native handle alone. For example, a second open while one is live traces
                // needStart False and returns Zero.
                if (currentReceiver != null)
                {
                    return IntPtr.Zero;
                }

                needStart = true;
                // Zero from the subclass means the native open failed. Nothing was created, so the
                // rollback closes nothing and only clears the fields.
                ptr = IVDServerOpen(args);
                if (ptr == IntPtr.Zero)
                {
                    return IntPtr.Zero;
                }

                // The signal is created before the thread starts, so ReceiveLoop's first WaitOne
                // meets an existing, unsignalled event.
                receiverExitSignal = new ManualResetEvent(false);
                // The lambda captures this ptr, so the thread keeps fetching from the handle it
                // was started with.
                receiver = new Thread(() => ReceiveLoop(ptr));
                receiver.Start();
                receiverStartSuccess = true;
                isSuccess = true;

                return ptr;
            }
            finally
            {
                // Written only on failure, with args joined by '+' into a single trace value.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "IvdHandle.CreateHandle:fail, args is {0}, currentReceiver is {1}, currentReceiverSignal is {2}, needStart is {3}, ptr is {4}, receiverStartSuccess is {5}.",
                    string.Join("+", args),
                    currentReceiver,
                    currentReceiverSignal,
                    needStart,
                    ptr,
                    receiverStartSuccess);

                // Rollback closes a native handle opened here and clears both fields. Without
                // clearing, the receiver check above would refuse every later CreateHandle.
                if (!isSuccess)
                {
                    if (needStart)
                    {
                        if (ptr != IntPtr.Zero)
                        {
                            IVDServerClose(ptr);
                        }
                        receiverExitSignal = null;
                        receiver = null;
                    }
                }
            }
        }

        /// <summary>
        /// Stops the receive thread. base.OnClosing runs first; then the exit signal is set, the
        /// native side is woken with the current handle and the thread is joined, in that order.
        /// The fields are cleared only after the join.
        /// </summary>
        protected override void OnClosing()
        {
            // Runs before any receiver teardown, so the base class's closing work happens while
            // the receive thread may still be dispatching.
            base.OnClosing();
            ManualResetEvent currentReceiverExitSignal = null;
            Thread currentReceiver = null;
            bool setExitSignalRes = false;
            IntPtr currentHandle = IntPtr.Zero;
            bool isSuccess = false;

            try
            {
                currentReceiverExitSignal = this.receiverExitSignal;
                currentReceiver = this.receiver;

                // No receiver means no successful CreateHandle is outstanding. Returning here
                // leaves isSuccess false, so even this no-op close is traced.
                if (currentReceiver == null)
                {
                    return;
                }

                // The signal is set before the wake, so the loop's next WaitOne(0) check ends it
                // rather than starting another fetch.
                setExitSignalRes = this.receiverExitSignal.Set();

                using (UseHandleAccessor handleAccessor = GetUseHandleAccessor())
                {
                    // A null accessor is treated as a Zero handle, and the wake call is still made
                    // with Zero in that case.
                    currentHandle = handleAccessor == null ? IntPtr.Zero : handleAccessor.Handle;
                    IVDServerWakeDataCenterEvt(currentHandle);
                }

                // Blocks until ReceiveLoop has returned, including any handler it is running at
                // that moment. Event subscribers have therefore finished when OnClosing returns.
                this.receiver.Join();

                // Cleared only after the join, so ReceiveLoop's reads of receiverExitSignal do not
                // meet null during this shutdown.
                receiverExitSignal = null;
                receiver = null;

                // A Zero handle counts as failure even though the thread stopped. For example,
                // handle Zero with the signal set and the thread joined still writes the trace.
                isSuccess = setExitSignalRes && currentReceiver != null && currentHandle != IntPtr.Zero;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "IvdHandle.OnClosing:fail, currentReceiverExitSignal is {0}, currentReceiver is {1}, setExitSignalRes is {2}, currentHandle is {3}.",
                    currentReceiverExitSignal,
                    currentReceiver,
                    setExitSignalRes,
                    currentHandle);
            }
        }

        /// <summary>
        /// Closes the native handle only. The receive thread is stopped in OnClosing, not here.
        /// </summary>
        protected override void DestroyHandle(IntPtr handle)
        {
            IVDServerClose(handle);
        }

        /************************************************************************/
        /*  private source code                                                 */
        /************************************************************************/

        private void ReceiveLoop(IntPtr handle)
        {
            // Dispatch table from event type to handler, built once per receive thread. Event
            // types not listed here are traced and released by HandleNotify without further
            // action.
            var handlers =
                CollectionAdditory.CreateDictionary<DataTransNativeMethods.ProxyEvtType, HandleProxyNotifyAction>(
                DataTransNativeMethods.ProxyEvtType.EVT_NETSTATE_CHANGED,
                new HandleProxyNotifyAction(OnNetStateChanged),
                DataTransNativeMethods.ProxyEvtType.EVT_UPDATE_LJ_QC_SINGALFILE_FILE_REQUEST,
                new HandleProxyNotifyAction(OnUpdateQCSingleSet),
                DataTransNativeMethods.ProxyEvtType.EVT_COMMON_UPDATEQCSET_NOTIFY_ARRIVED,
                new HandleProxyNotifyAction(OnUpdateCommonQCSingleSet),
                DataTransNativeMethods.ProxyEvtType.EVT_CORRECT_CRP_RESULT_REQUEST,
                new HandleProxyNotifyAction(OnCorrectCrpResultRequest));


            // WaitOne(0) only tests the signal and does not block. The loop alternates between
            // this check and a native fetch, and whatever pacing it has comes from
            // IVDServerGetDataCenterNotify.
            while (!receiverExitSignal.WaitOne(0))
            {
                // A Zero pointer means no notification this round, and the loop checks the signal
                // again. A non-zero pointer is handed to HandleNotify, which releases it after
                // dispatch.
                IntPtr notifyptr = IVDServerGetDataCenterNotify(handle);
                if (notifyptr != IntPtr.Zero)
                {
                    HandleNotify(handlers, handle, notifyptr);
                }
            }
        }

        /// <summary>
        /// Handles one fetched notification on the receive thread. It marshals the ProxyEvtNotify
        /// header, runs the matching handler, releases the native notification and times the whole
        /// step.
        /// </summary>
        private void HandleNotify(Dictionary<DataTransNativeMethods.ProxyEvtType, HandleProxyNotifyAction> handlers, IntPtr handle, IntPtr notifyptr)
        {
            Stopwatch sw = new Stopwatch();
            // Starts at EVT_FIRST so the slow-handling trace has a value even if marshalling the
            // header throws.
            DataTransNativeMethods.ProxyEvtType evtType = DataTransNativeMethods.ProxyEvtType.EVT_FIRST;
            try
            {
                sw.Start();
                // Copies the native header into a managed struct. Handlers read their own payload
                // from its data pointer before the release below.
                var evtNotify = InteropHelper.PtrToStructure<DataTransNativeMethods.ProxyEvtNotify>(notifyptr);
                evtType = evtNotify.evtType;

                HandleProxyNotifyAction handler = null;
                // Unknown types and null entries take the same path: a trace entry, no handler,
                // then release.
                bool getHandlerRes = handlers.TryGetValue(evtType, out handler);
                if (!getHandlerRes || handler == null)
                {
                    GenericLogger<TraceLogger>.RecordInfo("IvdHandle.HandleNotify:fail to handle evt.", evtNotify, getHandlerRes, handler);

                }
                else
                {
                    // Runs synchronously on the receive thread, so a slow subscriber delays the
                    // next fetch and shows up in the timing trace.
                    handler(handle, evtNotify);
                }
                // Release comes after the handler, once it has finished marshalling from
                // evtNotify.data.
                IVDServerReleaseDataCenterEvtNotify(notifyptr);
                notifyptr = IntPtr.Zero;

            }
            catch (Exception ex)
            {
                // Non-critical exceptions are traced and swallowed so one bad notification does
                // not end ReceiveLoop. Critical ones are rethrown out of the receive thread.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                sw.Stop();
                var usedTime = sw.ElapsedMilliseconds;
                // Example: with a threshold of 500 and a handler taking 650 ms, the trace records
                // the handle, 650 and the event type. At 499 ms nothing is written.
                if (usedTime >= CommportHandleConst.LongTimeHandleThreshold)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "IvdHandle.HandleNotify:handle takes too much time, handle is {0}, usedTime is {1}, evtType is {2}.",
                        handle, usedTime, evtType);
                }
            }
        }

        /// <summary>
        /// Marshals the NetStateEvt payload and hands it to the OnNetStateChanged overload that
        /// takes NetStateEventArgs.
        /// </summary>
        private void OnNetStateChanged(IntPtr handle, DataTransNativeMethods.ProxyEvtNotify evtNotify)
        {
            var evt = InteropHelper.PtrToStructure<CommportGenericNativeDefine.NetStateEvt>(evtNotify.data);
            OnNetStateChanged(new NetStateEventArgs(evt));
        }

        /// <summary>
        /// Raises UpdateQCSingleSet with the marshalled CmdSetQcLjSingleFile.
        /// ReplyUpdateQCSingleSet takes this same command type and echoes its SerialNo.
        /// </summary>
        private void OnUpdateQCSingleSet(IntPtr handle, DataTransNativeMethods.ProxyEvtNotify evtNotify)
        {
            EventHandler<IvdHandleUpdateQCSingleSetEventArgs> currentHandler = null;
            bool isSuccess = false;
            try
            {
                // The field is read once so a concurrent unsubscribe cannot change the delegate
                // between the null test and the raise.
                currentHandler = this.updateQCSingleSetEvent;
                DataTransNativeMethods.CmdSetQcLjSingleFile cmd = InteropHelper.PtrToStructure<DataTransNativeMethods.CmdSetQcLjSingleFile>(evtNotify.data);
                IvdHandleUpdateQCSingleSetEventArgs evtArgs = new IvdHandleUpdateQCSingleSetEventArgs(cmd);
                // DelegateHelper.RaiseEvent receives the local copy, so it sees exactly the
                // delegate tested below.
                DelegateHelper.RaiseEvent(currentHandler, this, evtArgs);
                // No subscriber counts as failure. The request is then traced, and no reply is
                // sent from here.
                isSuccess = currentHandler != null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "IvdHandle.OnUpdateQCSingleSet:fail, handle is {0}, evtNotify is {1}, currentHandler is {2}.", handle,
                    evtNotify, currentHandler);
            }
        }

        /// <summary>
        /// Common-format counterpart of OnUpdateQCSingleSet, marshalling a
        /// CmdSetCommonQcLjSingleFile for UpdateCommonQCSingleSet.
        /// </summary>
        private void OnUpdateCommonQCSingleSet(IntPtr handle, DataTransNativeMethods.ProxyEvtNotify evtNotify)
        {
            EventHandler<IvdHandleUpdateCommonQCSingleSetEventArgs> currentHandler = null;
            bool isSuccess = false;
            try
            {
                // Single read of the backing field, for the same reason as in OnUpdateQCSingleSet.
                currentHandler = this.updateCommonQCSingleSetEvent;
                DataTransNativeMethods.CmdSetCommonQcLjSingleFile cmd =
                    InteropHelper.PtrToStructure<DataTransNativeMethods.CmdSetCommonQcLjSingleFile>(evtNotify.data);
                IvdHandleUpdateCommonQCSingleSetEventArgs evtArgs =
                    new IvdHandleUpdateCommonQCSingleSetEventArgs(cmd);
                DelegateHelper.RaiseEvent(currentHandler, this, evtArgs);
                // Without a subscriber, ReplyUpdateCommonQCSingleSet has no caller for this
                // request, and the trace is the only record.
                isSuccess = currentHandler != null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,
                    "IvdHandle.OnUpdateCommonQCSingleSet:fail, handle is {0}, evtNotify is {1}, currentHandler is {2}.", handle,
                    evtNotify, currentHandler);
            }
        }

        /// <summary>
        /// Marshals a CmdCorrectCrp and raises CorrectCrpRequest. The answer goes back through
        /// ReplyCorrectCrp.
        /// </summary>
        private void OnCorrectCrpResultRequest(IntPtr handle, DataTransNativeMethods.ProxyEvtNotify evtNotify)
        {
            EventHandler<IvdHandleCorrectCrpRequestEventArgs> currentHandler = null;
            bool isSuccess = false;
            try
            {
                // Snapshot of the delegate, taken before marshalling, so the raise uses the
                // subscribers present at that moment.
                currentHandler = this.correctCrpRequestEvent;
                var cmd = InteropHelper.PtrToStructure<DataTransNativeMethods.CmdCorrectCrp>(evtNotify.data);
                var evtArgs = new IvdHandleCorrectCrpRequestEventArgs(cmd);
                DelegateHelper.RaiseEvent(currentHandler, this, evtArgs);
                // As with the QC requests, an event with no subscribers is traced as a failure.
                isSuccess = currentHandler != null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, 
                    "IvdHandle.OnCorrectCrpResultRequest:fail, handle is {0}, evtNotify is {1}, currentHandler is {2}.", 
                    handle,
                    evtNotify,
                    currentHandler);
            }
        }

        /************************************************************************/
        /*      imcomaptible opearations                                        */
        /************************************************************************/
        protected abstract IntPtr IVDServerOpen(object[] args);
        /// <summary>
        /// Called by OnClosing after the exit signal is set and before the join, with the current
        /// handle or Zero.
        /// </summary>
        protected abstract void IVDServerWakeDataCenterEvt(IntPtr handle);
        /// <summary>
        /// Closes a native handle. It is used by DestroyHandle and by CreateHandle's rollback after
        /// a failed start.
        /// </summary>
        protected abstract void IVDServerClose(IntPtr handle);
        /// <summary>
        /// The int-returning native calls below are read by their wrappers as success only when
        /// they return 1.
        /// </summary>
        protected abstract int IvdTransferCountResult(IntPtr handle, ref DataTransNativeMethods.EvtBloodCtr ctr);
        protected abstract int IvdAsyncQueryWorklist(IntPtr handle, ref DataTransNativeMethods.CmdAsyncQueryworksheet cmd, ref CommportGenericNativeDefine.AckCommon ack);
        protected abstract int IvdQueryWorklist(IntPtr handle, ref DataTransNativeMethods.CmdQueryworksheet cmd, ref DataTransNativeMethods.AckQueryworksheet ack);
        protected abstract int IvdQueryCommonWorklist(IntPtr handle, ref DataTransNativeMethods.CmdCommonQueryworksheet cmd, ref DataTransNativeMethods.AckCommonQueryworksheet ack);
        protected abstract int IvdNotifySampleStartCounting(IntPtr handle, ref DataTransNativeMethods.EvtNotifyStartcounting evt);
        protected abstract int IvdNotifyCommonStartCounting(IntPtr handle, ref DataTransNativeMethods.EvtCommonStartcounting evt);
        protected abstract int IvdTransferCommonCountResult(IntPtr handle, ref DataTransNativeMethods.EvtCommonCtr ctr);
        /// <summary>
        /// Receives the AckCommon that ReplyUpdateQCSingleSet fills with the request's SerialNo and
        /// status.
        /// </summary>
        protected abstract int IvdReplyUpdateQCSingleSetRequest(IntPtr handle, ref CommportGenericNativeDefine.AckCommon ack);
        protected abstract int IvdReplyUpdateCommonQCSet(IntPtr handle, ref DataTransNativeMethods.AckSetCommonQcLjSingleFile ack);

        protected abstract int IvdReplyCorrectCrpResultRequest(IntPtr handle,
            ref DataTransNativeMethods.AckCorrectCrp ack);
        
        protected abstract int IvdTransferCurrentUnitinfos(IntPtr handle, ref DataTransNativeMethods.EvtCurrentUnitinfo units);
        protected abstract int IvdTransferQCResult(IntPtr handle, ref DataTransNativeMethods.EvtBloodQcr qcr);
        protected abstract int IvdTransferCrpQcResult(IntPtr handle, ref DataTransNativeMethods.EvtQcCrpr qcr);
        protected abstract int IvdTransferCommonQcResult(IntPtr handle, ref DataTransNativeMethods.EvtCommonQcr qcr);
        protected abstract int IvdTransferA1cResult(IntPtr handle, ref DataTransNativeMethods.EvtA1cCtr ctr);
        protected abstract int IvdTransferA1cCapability(IntPtr handle, ref DataTransNativeMethods.EvtA1cIvdCapability capability);
        protected abstract int IvdQueryParamResult(IntPtr handle, ref DataTransNativeMethods.CmdQueryparamresult cmd, ref DataTransNativeMethods.AckQueryparam ack);
        protected abstract int IvdTransferSmearResult(IntPtr handle, ref DataTransNativeMethods.EvtSmearResult result);
        protected abstract int IvdTransferCrpResult(IntPtr handle, ref DataTransNativeMethods.CtrCRP result);

        /// <summary>
        /// Returns a notification pointer or Zero. Each non-zero pointer is passed to
        /// IVDServerReleaseDataCenterEvtNotify after handling.
        /// </summary>
        protected abstract IntPtr IVDServerGetDataCenterNotify(IntPtr handle);
        /// <summary>
        /// Called once per handled notification, after its handler has run.
        /// </summary>
        protected abstract void IVDServerReleaseDataCenterEvtNotify(IntPtr notifyptr);

    }
}
