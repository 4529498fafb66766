/*
 * Wraps a native remote-channel library behind a handle managed by CommportHandleBase.
 * CreateHandle opens the channel and registers two arrival callbacks, DestroyHandle closes it, and
 * each public command borrows the current handle through GetUseHandleAccessor for the length of
 * one native call. Each command method rejects empty required strings before touching the handle,
 * fills a native command struct and casts the native return code to ExitValue. A command succeeds
 * only on EXIT_SUCCESS, and four of the queries also need an OK acknowledgement status. Each
 * command times itself and logs from its finally block when it failed or ran for at least
 * LongTimeHandleThreshold milliseconds. Native notifications are copied and handed to a
 * thread-pool thread, which raises ETargetArrived or GroupStatArrived with the event-args classes
 * defined at the end.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Libcommport
{
    /// <summary>
    /// Exposes the remote-center commands over one native remote-channel handle and turns its
    /// native notifications into .NET events.
    /// </summary>
    public class RemoteCenterHandle : CommportHandleBase
    {
        /// <summary>
        /// The delegate objects stay in fields for the life of the instance because CreateHandle
        /// hands them to native code as function pointers. A delegate with no managed reference
        /// could be garbage-collected while native code still calls it.
        /// </summary>
        private RemoteChannelNativeMethods.CallbackNotifyETargetArrived callbackETargetArrived = null;
        private RemoteChannelNativeMethods.CallbackNotifyGroupStatArrived callbackGroupStatArrived = null;

        /// <summary>
        /// Both callback delegates are built here, before any handle exists, so CreateHandle can
        /// register them as soon as the native channel opens.
        /// </summary>
        public RemoteCenterHandle()
        {
            callbackETargetArrived = new RemoteChannelNativeMethods.CallbackNotifyETargetArrived(OnHandleETargetArrived);
            callbackGroupStatArrived = new RemoteChannelNativeMethods.CallbackNotifyGroupStatArrived(OnHandleGroupStatArrived);
        }

        /// <summary>
        /// Raised on a thread-pool thread, not on the native callback thread, once per ETarget
        /// notification; handlers should not rely on running on any particular thread.
        /// </summary>
        public event EventHandler<RemoteCenterETargetArrivedEventArgs> ETargetArrived;

        /// <summary>
        /// Raised on a thread-pool thread once per group-statistics notification, in the same way
        /// as ETargetArrived.
        /// </summary>
        public event EventHandler<RemoteCenterGroupStatArrivedEventArgs> GroupStatArrived;

        /// <summary>
        /// Open remote center handle.
        /// </summary>
        /// <returns></returns>
        public bool Open()
        {
            // Passes null as the argument array to the base Open; CreateHandle in this class never
            // reads its args.
            return Open(null);
        }

        /// <summary>
        /// Remote command.
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public bool SendRemoteCommand(RemoteChannelNativeMethods.RemoteData command)
        {
            // The stopwatch and result variables are declared outside the try block so the finally
            // block can log them on whatever path the method leaves by.
            Stopwatch stopWatch = new Stopwatch();
            IntPtr currenetHandler = IntPtr.Zero;
            CommportGenericNativeDefine.ExitValue res = CommportGenericNativeDefine.ExitValue.EXIT_FAILURE;
            bool isSuccess = false;
            try
            {
                stopWatch.Start();
                // The accessor is disposed at the end of the using block, so the handle is only
                // used while it is held. A null accessor or a zero handle both mean there is no
                // open channel; they return false, which the finally block then logs as a failure.
                using (UseHandleAccessor accessor = GetUseHandleAccessor())
                {
                    currenetHandler = (null == accessor) ? IntPtr.Zero : accessor.Handle;
                    if (IntPtr.Zero == currenetHandler)
                    {
                        return false;
                    }

                    // The native call returns an int that is cast to ExitValue. Any value other
                    // than EXIT_SUCCESS, including a code with no named member, counts as failure.
                    res = (CommportGenericNativeDefine.ExitValue)(RemoteChannelNativeMethods.RemoteCenterTransferCommand(currenetHandler, ref command));
                    isSuccess = (CommportGenericNativeDefine.ExitValue.EXIT_SUCCESS == res);
                    return isSuccess;
                }
            }
            finally
            {
                stopWatch.Stop();
                long usedTime = stopWatch.ElapsedMilliseconds;
                // ElapsedMilliseconds is compared with >=, so a call that lasts exactly the
                // threshold is already flagged. A slow call that succeeded is logged as well as
                // any failure.
                bool unexpected = (usedTime >= CommportHandleConst.LongTimeHandleThreshold);
                if (!isSuccess || unexpected)
                {
                    GenericLogger<TraceLogger>.RecordInfo(string.Format("RemoteCenterHandle.SendRemoteCommand:fail or unexpected, command is {0}, currentHandler is {1}, res is {2}, isSuccess is {3}, usedTime is {4}, unexpected is {5}.",
                        command, currenetHandler, res, isSuccess, usedTime, unexpected));
                }
            }
        }

        /// <summary>
        /// Query target with lot no and abroad flag.
        /// </summary>
        /// <param name="lotNo"></param>
        /// <param name="isAbroad"></param>
        /// <returns></returns>
        public bool IvdQueryTarget(string lotNo, bool isAbroad)
        {
            // A null or empty lot number returns false before the stopwatch starts, so such calls
            // are never timed or logged.
            if (string.IsNullOrEmpty(lotNo))
            {
                return false;
            }

            Stopwatch stopWatch = new Stopwatch();
            IntPtr currenetHandler = IntPtr.Zero;
            CommportGenericNativeDefine.ExitValue res = CommportGenericNativeDefine.ExitValue.EXIT_FAILURE;
            bool isSuccess = false;
            bool ackSt = false;
            try
            {
                stopWatch.Start();
                using (UseHandleAccessor accessor = GetUseHandleAccessor())
                {
                    currenetHandler = (null == accessor) ? IntPtr.Zero : accessor.Handle;
                    if (IntPtr.Zero == currenetHandler)
                    {
                        return false;
                    }

                    // Starting from Empty leaves every field that is not set below at its Empty
                    // value; only the lot number and the abroad flag are filled in.
                    RemoteChannelNativeMethods.CmdQueryTarget command = RemoteChannelNativeMethods.CmdQueryTarget.Empty;
                    command.LotNo = lotNo;
                    // The flag is sent as a CommonValue rather than a bool: true becomes
                    // COMMONVALUE_OK and false becomes COMMONVALUE_NO.
                    command.IsAbroad = (isAbroad ? CommportGenericNativeDefine.CommonValue.COMMONVALUE_OK : CommportGenericNativeDefine.CommonValue.COMMONVALUE_NO);

                    CommportGenericNativeDefine.AckCommon ackRes = CommportGenericNativeDefine.AckCommon.Empty;
                    res = (CommportGenericNativeDefine.ExitValue)(RemoteChannelNativeMethods.IvdQueryTarget(currenetHandler, ref command, ref ackRes));
                    isSuccess = (CommportGenericNativeDefine.ExitValue.EXIT_SUCCESS == res);
                    // The acknowledgement status is read even when the call itself failed, but the
                    // result is true only when both checks hold. For example, res EXIT_SUCCESS
                    // with ackRes.St COMMONVALUE_NO gives false. The finally block logs on
                    // isSuccess alone, so a refused acknowledgement after a successful call is
                    // traced only if it was slow.
                    ackSt = (ackRes.St == CommportGenericNativeDefine.CommonValue.COMMONVALUE_OK);
                    return (!ackSt ? false : isSuccess);
                }
            }
            finally
            {
                stopWatch.Stop();
                long usedTime = stopWatch.ElapsedMilliseconds;
                bool unexpected = (usedTime >= CommportHandleConst.LongTimeHandleThreshold);
                if (!isSuccess || unexpected)
                {
                    GenericLogger<TraceLogger>.RecordInfo(string.Format("RemoteCenterHandle.IvdQueryTarget:fail or unexpected, lotNo is {0}, currentHandler is {1}, res is {2}, isSuccess is {3}, usedTime is {4}, unexpected is {5}.",
                        lotNo, currenetHandler, res, isSuccess, usedTime, unexpected));
                }
            }
        }

        /// <summary>
        /// Query lab group with serial.
        /// </summary>
        /// <param name="serial"></param>
        /// <returns></returns>
        public RemoteChannelNativeMethods.AckLabGroup? IvdQueryLabGroup(string serial)
        {
            // Returns null for a null or empty serial, for a missing handle and for any
            // non-success exit code. On success the acknowledgement struct comes back as filled by
            // the native call, and no status field in it is checked.
            if (string.IsNullOrEmpty(serial))
            {
                return null;
            }

            Stopwatch stopWatch = new Stopwatch();
            IntPtr currenetHandler = IntPtr.Zero;
            CommportGenericNativeDefine.ExitValue res = CommportGenericNativeDefine.ExitValue.EXIT_FAILURE;
            bool isSuccess = false;
            try
            {
                stopWatch.Start();
                using (UseHandleAccessor accessor = GetUseHandleAccessor())
                {
                    currenetHandler = (null == accessor) ? IntPtr.Zero : accessor.Handle;
                    if (IntPtr.Zero == currenetHandler)
                    {
                        return null;
                    }

                    RemoteChannelNativeMethods.CmdQueryGroup command = RemoteChannelNativeMethods.CmdQueryGroup.Empty;
                    command.Serial = serial;
                    RemoteChannelNativeMethods.AckLabGroup ackRes = RemoteChannelNativeMethods.AckLabGroup.Empty;
                    res = (CommportGenericNativeDefine.ExitValue)(RemoteChannelNativeMethods.IvdQueryLabGroup(currenetHandler, ref command, ref ackRes));
                    isSuccess = (CommportGenericNativeDefine.ExitValue.EXIT_SUCCESS == res);
                    return (!isSuccess ? (RemoteChannelNativeMethods.AckLabGroup?)null : ackRes);
                }
            }
            finally
            {
                stopWatch.Stop();
                long usedTime = stopWatch.ElapsedMilliseconds;
                bool unexpected = (usedTime >= CommportHandleConst.LongTimeHandleThreshold);
                if (!isSuccess || unexpected)
                {
                    // This trace message leaves out isSuccess, unlike the other command methods; a
                    // failure is implied by the message being written with a short usedTime.
                    GenericLogger<TraceLogger>.RecordInfo(string.Format("RemoteCenterHandle.IvdQueryLabGroup:fail or unexpected, serial is {0}, currentHandler is {1}, res is {2}, usedTime is {3}, unexpected is {4}.",
                        serial, currenetHandler, res, usedTime, unexpected));
                }
            }
        }

        /// <summary>
        /// Query group sdi.
        /// </summary>
        /// <param name="serial"></param>
        /// <param name="lotNo"></param>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public bool IvdQueryGroupSdi(string serial, string lotNo, string groupId)
        {
            // All three strings must be non-empty; otherwise false is returned without timing or
            // logging.
            if (string.IsNullOrEmpty(serial) || string.IsNullOrEmpty(lotNo) || string.IsNullOrEmpty(groupId))
            {
                return false;
            }

            Stopwatch stopWatch = new Stopwatch();
            IntPtr currenetHandler = IntPtr.Zero;
            CommportGenericNativeDefine.ExitValue res = CommportGenericNativeDefine.ExitValue.EXIT_FAILURE;
            bool isSuccess = false;
            try
            {
                stopWatch.Start();
                using (UseHandleAccessor accessor = GetUseHandleAccessor())
                {
                    currenetHandler = (null == accessor) ? IntPtr.Zero : accessor.Handle;
                    if (IntPtr.Zero == currenetHandler)
                    {
                        return false;
                    }

                    // Both structs start from Empty, and ackRes is passed by ref so the native
                    // call can write its status into it.
                    RemoteChannelNativeMethods.CmdQuerySdi command = RemoteChannelNativeMethods.CmdQuerySdi.Empty;
                    CommportGenericNativeDefine.AckCommon ackRes = CommportGenericNativeDefine.AckCommon.Empty;
                    command.Serial = serial;
                    command.LotNo = lotNo;
                    command.GroupIdentify = groupId;
                    res = (CommportGenericNativeDefine.ExitValue)(RemoteChannelNativeMethods.IvdQueryGroupSDI(currenetHandler, ref command, ref ackRes));
                    isSuccess = (CommportGenericNativeDefine.ExitValue.EXIT_SUCCESS == res);
                    // True only for EXIT_SUCCESS together with an OK acknowledgement status. The
                    // status is not consulted when the exit code already reports failure.
                    return (!isSuccess ? false : (ackRes.St == CommportGenericNativeDefine.CommonValue.COMMONVALUE_OK));
                }
            }
            finally
            {
                stopWatch.Stop();
                long usedTime = stopWatch.ElapsedMilliseconds;
                bool unexpected = (usedTime >= CommportHandleConst.LongTimeHandleThreshold);
                if (!isSuccess || unexpected)
                {
                    GenericLogger<TraceLogger>.RecordInfo(string.Format("RemoteCenterHandle.IvdQueryGroupSdi:fail or unexpected, serial is {0}, lotNo is {1}, groupId is {2}, currentHandler is {3}, res is {4}, usedTime is {5}, unexpected is {6}.",
                        serial, lotNo, groupId, currenetHandler, res, usedTime, unexpected));
                }
            }
        }

        /// <summary>
        /// Query group pi.
        /// </summary>
        /// <param name="serial"></param>
        /// <param name="level"></param>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public bool IvdQueryGroupPi(string serial, RemoteChannelNativeMethods.QualityControlLevel level, string groupId)
        {
            // Only serial and groupId are checked. The level enum is passed through as given, so
            // any integer cast to QualityControlLevel reaches the native side.
            if (string.IsNullOrEmpty(serial) || string.IsNullOrEmpty(groupId))
            {
                return false;
            }

            Stopwatch stopWatch = new Stopwatch();
            IntPtr currenetHandler = IntPtr.Zero;
            CommportGenericNativeDefine.ExitValue res = CommportGenericNativeDefine.ExitValue.EXIT_FAILURE;
            bool isSuccess = false;
            try
            {
                stopWatch.Start();
                using (UseHandleAccessor accessor = GetUseHandleAccessor())
                {
                    currenetHandler = (null == accessor) ? IntPtr.Zero : accessor.Handle;
                    if (IntPtr.Zero == currenetHandler)
                    {
                        return false;
                    }

                    RemoteChannelNativeMethods.CmdQueryPi command = RemoteChannelNativeMethods.CmdQueryPi.Empty;
                    CommportGenericNativeDefine.AckCommon ackRes = CommportGenericNativeDefine.AckCommon.Empty;
                    command.Serial = serial;
                    command.Level = level;
                    command.GroupIdentify = groupId;
                    res = (CommportGenericNativeDefine.ExitValue)(RemoteChannelNativeMethods.IvdQueryGroupPI(currenetHandler, ref command, ref ackRes));
                    isSuccess = (CommportGenericNativeDefine.ExitValue.EXIT_SUCCESS == res);
                    return (!isSuccess ? false : (ackRes.St == CommportGenericNativeDefine.CommonValue.COMMONVALUE_OK));
                }
            }
            finally
            {
                stopWatch.Stop();
                long usedTime = stopWatch.ElapsedMilliseconds;
                bool unexpected = (usedTime >= CommportHandleConst.LongTimeHandleThreshold);
                if (!isSuccess || unexpected)
                {
                    GenericLogger<TraceLogger>.RecordInfo(string.Format("RemoteCenterHandle.IvdQueryGroupPi:fail or unexpected, serial is {0}, level is {1}, groupId is {2}, currentHandler is {3}, res is {4}, usedTime is {5}, unexpected is {6}.",
                        serial, level, groupId, currenetHandler, res, usedTime, unexpected));
                }
            }
        }

        /// <summary>
        /// Poll group sdi.
        /// </summary>
        /// <param name="serial"></param>
        /// <param name="lotNo"></param>
        /// <param name="revision"></param>
        /// <returns></returns>
        public bool IvdPollGroupSdi(string serial, string lotNo, string revision)
        {
            // Revision is not checked and may be null or empty when it is handed to the native
            // call.
            if (string.IsNullOrEmpty(serial) || string.IsNullOrEmpty(lotNo))
            {
                return false;
            }

            Stopwatch stopWatch = new Stopwatch();
            IntPtr currenetHandler = IntPtr.Zero;
            CommportGenericNativeDefine.ExitValue res = CommportGenericNativeDefine.ExitValue.EXIT_FAILURE;
            bool isSuccess = false;
            try
            {
                stopWatch.Start();
                using (UseHandleAccessor accessor = GetUseHandleAccessor())
                {
                    currenetHandler = (null == accessor) ? IntPtr.Zero : accessor.Handle;
                    if (IntPtr.Zero == currenetHandler)
                    {
                        return false;
                    }

                    RemoteChannelNativeMethods.CmdPollSdi command = RemoteChannelNativeMethods.CmdPollSdi.Empty;
                    CommportGenericNativeDefine.AckCommon ackRes = CommportGenericNativeDefine.AckCommon.Empty;
                    command.Serial = serial;
                    command.LotNo = lotNo;
                    command.Revision = revision;
                    res = (CommportGenericNativeDefine.ExitValue)(RemoteChannelNativeMethods.IvdPollGroupSDI(currenetHandler, ref command, ref ackRes));
                    isSuccess = (CommportGenericNativeDefine.ExitValue.EXIT_SUCCESS == res);
                    return (!isSuccess ? false : (ackRes.St == CommportGenericNativeDefine.CommonValue.COMMONVALUE_OK));
                }
            }
            finally
            {
                stopWatch.Stop();
                long usedTime = stopWatch.ElapsedMilliseconds;
                bool unexpected = (usedTime >= CommportHandleConst.LongTimeHandleThreshold);
                if (!isSuccess || unexpected)
                {
                    GenericLogger<TraceLogger>.RecordInfo(string.Format("RemoteCenterHandle.IvdPollGroupSdi:fail or unexpected, serial is {0}, lotNo is {1}, revision is {2}, currentHandler is {3}, res is {4}, usedTime is {5}, unexpected is {6}.",
                        serial, lotNo, revision, currenetHandler, res, usedTime, unexpected));
                }
            }
        }

        /// <summary>
        /// Ivd Transfer Remote Data.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="topic"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool IvdTransferRemoteData(int id, string topic, byte[] data)
        {
            // Only the topic is required. A null or empty data array is allowed and sends an empty
            // BinaryElement.
            if (string.IsNullOrEmpty(topic))
            {
                return false;
            }

            Stopwatch stopWatch = new Stopwatch();
            IntPtr currenetHandler = IntPtr.Zero;
            CommportGenericNativeDefine.ExitValue res = CommportGenericNativeDefine.ExitValue.EXIT_FAILURE;
            bool isSuccess = false;
            IntPtr dataPtr = IntPtr.Zero;
            RemoteChannelNativeMethods.BinaryElement bElement = RemoteChannelNativeMethods.BinaryElement.Empty;
            // The command struct is built before the try block, so ID and Topic are set on every
            // path that reaches the native call.
            RemoteChannelNativeMethods.CommData command = RemoteChannelNativeMethods.CommData.Empty;
            command.ID = id;
            command.Topic = topic;
            try
            {
                stopWatch.Start();
                // Worked case: a 16-byte array allocates a 16-byte unmanaged block, copies all
                // bytes into it and calls Set(1, 16, dataPtr). A null or zero-length array leaves
                // dataPtr at IntPtr.Zero and bElement at its Empty value.
                int dataLength = ((null == data) ? 0 : data.Length);
                dataPtr = ((dataLength <= 0) ? IntPtr.Zero : System.Runtime.InteropServices.Marshal.AllocHGlobal(dataLength));
                if (dataLength > 0)
                {
                    System.Runtime.InteropServices.Marshal.Copy(data, 0, dataPtr, dataLength);
                    bElement.Set(1, dataLength, dataPtr);
                }

                // The buffer is allocated before the handle is checked, so a missing handle still
                // allocates the buffer and then frees it in the finally block.
                command.Data = bElement;
                using (UseHandleAccessor accessor = GetUseHandleAccessor())
                {
                    currenetHandler = (null == accessor) ? IntPtr.Zero : accessor.Handle;
                    if (IntPtr.Zero == currenetHandler)
                    {
                        return false;
                    }

                    res = (CommportGenericNativeDefine.ExitValue)(RemoteChannelNativeMethods.IvdTransferRemoteData(currenetHandler, ref command));
                    isSuccess = (CommportGenericNativeDefine.ExitValue.EXIT_SUCCESS == res);
                    return isSuccess;
                }
            }
            catch (OutOfMemoryException exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                return false;
            }
            catch (ArgumentOutOfRangeException exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                return false;
            }
            catch (Exception exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                return false;
            }
            finally
            {
                // The unmanaged buffer is freed on every exit path, after the native call has
                // returned, so it is valid only for the duration of that call. Resetting dataPtr
                // to zero keeps the pointer from being freed a second time.
                if (IntPtr.Zero != dataPtr)
                {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(dataPtr);
                    dataPtr = IntPtr.Zero;
                }

                stopWatch.Stop();
                long usedTime = stopWatch.ElapsedMilliseconds;
                bool unexpected = (usedTime >= CommportHandleConst.LongTimeHandleThreshold);
                if (!isSuccess || unexpected)
                {
                    GenericLogger<TraceLogger>.RecordInfo(string.Format("RemoteCenterHandle.IvdTransferRemoteData:fail or unexpected, currentHandler is {0}, res is {1}, isSuccess is {2}, usedTime is {3}, unexpected is {4}.",
                        currenetHandler, res, isSuccess, usedTime, unexpected));
                }
            }
        }

        /// <summary>
        /// Get net state unsafe,the invoking obj should be locked.
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        protected override CommportGenericNativeDefine.NetState GetNetStateUnsafe(IntPtr handle)
        {
            // Forwards straight to the native net-state query with no zero-handle check; the
            // caller supplies the handle.
            return RemoteChannelNativeMethods.GetRemoteChannelNetState(handle);
        }

        /// <summary>
        ///  Handle create.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected override IntPtr CreateHandle(object[] args)
        {
            // Opens the channel with the base class's callbackNetMsg delegate; args is ignored.
            IntPtr handle = RemoteChannelNativeMethods.IvdRemoteChannelOpen(this.callbackNetMsg);
            if (IntPtr.Zero != handle)
            {
                // The two arrival callbacks are registered only when the open succeeded, and their
                // return values are ignored. A zero handle is returned unchanged, so the caller
                // sees the failure.
                RemoteChannelNativeMethods.RemoteChannelRegisterETargetArrived(handle, this.callbackETargetArrived);
                RemoteChannelNativeMethods.RemoteChannelRegisterGroupStatArrived(handle, this.callbackGroupStatArrived);
            }

            return handle;
        }

        /// <summary>
        ///  Handle destroy.
        /// </summary>
        /// <param name="handle"></param>
        protected override void DestroyHandle(IntPtr handle)
        {
            // A zero handle is skipped, so destroying after a failed create makes no native call.
            if (IntPtr.Zero != handle)
            {
                RemoteChannelNativeMethods.IvdRemoteChannelClose(handle);
            }
        }

        /// <summary>
        /// Handle ETarget arrived.
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="data"></param>
        private void OnHandleETargetArrived(IntPtr handle, ref RemoteChannelNativeMethods.RemoteData data)
        {
            // The data is copied into a local because a lambda cannot capture a ref parameter. The
            // copy also lets the native callback return before any handler runs.
            RemoteChannelNativeMethods.RemoteData tempData = data;
            Action action = new Action(() => { DoOnHandleETargetArrived(tempData); });
            // Delegate BeginInvoke queues the work on a thread-pool thread and EndInvoke is never
            // called, so the native callback returns without waiting for subscribers.
            action.BeginInvoke(null, null);
        }

        /// <summary>
        /// Hanlde groupstat arrived.
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="data"></param>
        private void OnHandleGroupStatArrived(IntPtr handle, ref RemoteChannelNativeMethods.GroupStatData data)
        {
            // Same hand-off as the ETarget callback: copy the ref data, then raise the event on a
            // thread-pool thread.
            RemoteChannelNativeMethods.GroupStatData tempData = data;
            Action action = new Action(() => { DoOnHandleGroupStatArrived(tempData); });
            action.BeginInvoke(null, null);
        }

        /// <summary>
        /// Do handle groupstat arrived.
        /// </summary>
        /// <param name="data"></param>
        private void DoOnHandleGroupStatArrived(RemoteChannelNativeMethods.GroupStatData data)
        {
            // Runs on the thread-pool thread started by OnHandleGroupStatArrived. Handlers are
            // invoked synchronously here, and the stopwatch measures their combined run time.
            Stopwatch stopWatch = new Stopwatch();
            EventHandler<RemoteCenterGroupStatArrivedEventArgs> currenet = null;
            try
            {
                stopWatch.Start();
                // The event is read into a local once, so a handler that unsubscribes after the
                // null check cannot make the invocation hit a null delegate.
                currenet = GroupStatArrived;
                if (null == currenet)
                {
                    return;
                }

                currenet(this, new RemoteCenterGroupStatArrivedEventArgs(data));
            }
            finally
            {
                stopWatch.Stop();
                long usedTime = stopWatch.ElapsedMilliseconds;
                // Having no subscribers counts as unexpected. A notification that arrives with
                // nobody listening is traced, and so is a handler run that lasts at least the
                // threshold.
                bool unexpected = (null == currenet || usedTime >= CommportHandleConst.LongTimeHandleThreshold);
                if (unexpected)
                {
                    GenericLogger<TraceLogger>.RecordInfo(string.Format("RemoteCenterHandle.DoOnHandleGroupStatArrived:unexpected,currentHandler is {0}, usedTime is {1}.", currenet, usedTime));
                }
            }
        }

        /// <summary>
        /// Do handle ETargetArrived.
        /// </summary>
        /// <param name="data"></param>
        private void DoOnHandleETargetArrived(RemoteChannelNativeMethods.RemoteData data)
        {
            // Mirrors DoOnHandleGroupStatArrived for ETarget data. It runs on the thread-pool
            // thread started by OnHandleETargetArrived, with the same local-copy read of the event
            // and the same trace rule.
            Stopwatch stopWatch = new Stopwatch();
            EventHandler<RemoteCenterETargetArrivedEventArgs> currenet = null;
            try
            {
                stopWatch.Start();
                currenet = ETargetArrived;
                if (null == currenet)
                {
                    return;
                }

                currenet(this, new RemoteCenterETargetArrivedEventArgs(data));
            }
            finally
            {
                stopWatch.Stop();
                long usedTime = stopWatch.ElapsedMilliseconds;
                // A missing subscriber or a run that lasts at least the threshold produces a trace
                // record; a fast run with subscribers is not logged.
                bool unexpected = (null == currenet || usedTime >= CommportHandleConst.LongTimeHandleThreshold);
                if (unexpected)
                {
                    GenericLogger<TraceLogger>.RecordInfo(string.Format("RemoteCenterHandle.DoOnHandleETargetArrived:unexpected,currentHandler is {0}, usedTime is {1}.", currenet, usedTime));
                }
            }
        }
    }

    /// <summary>
    /// Carries one ETarget notification's RemoteData to subscribers. The field is set once in the
    /// constructor and exposed read-only.
    /// </summary>
    public class RemoteCenterETargetArrivedEventArgs : EventArgs
    {
        /// <summary>
        /// The Empty initializer is always replaced by the constructor argument before the object
        /// is used.
        /// </summary>
        private RemoteChannelNativeMethods.RemoteData data = RemoteChannelNativeMethods.RemoteData.Empty;

        public RemoteCenterETargetArrivedEventArgs(RemoteChannelNativeMethods.RemoteData srcData)
        {
            data = srcData;
        }

        public RemoteChannelNativeMethods.RemoteData Data
        {
            get { return data; }
        }
    }

    /// <summary>
    /// Carries one group-statistics notification to subscribers, with the same read-only shape as
    /// the ETarget event args.
    /// </summary>
    public class RemoteCenterGroupStatArrivedEventArgs : EventArgs
    {
        private RemoteChannelNativeMethods.GroupStatData data;
        public RemoteCenterGroupStatArrivedEventArgs(RemoteChannelNativeMethods.GroupStatData srcData)
        {
            data = srcData;
        }

        public RemoteChannelNativeMethods.GroupStatData Data
        {
            get { return data; }
        }
    }
}
