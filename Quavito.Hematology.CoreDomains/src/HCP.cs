/*
 * Tracks one communication handle, guarded by a simple Idle/Running state, and relays the
 * instrument's work state and EQC quality-control status. Start opens a new handle and Stop closes
 * it, and Dispose or the finalizer also goes through Stop. The query methods take a snapshot of
 * the handle under the lock, return false or null when no handle is set, and otherwise pass the
 * call to the handle. NotifyStateChanged writes the Idle/Busy text to XpertState.xml in the data
 * directory last given to Start. Every lock in the class is taken on the instance itself, so all
 * of them exclude each other.
 */
using System;
using System.IO;
using System.Threading;
using EQCTransferHandle;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// HCP通信管理，负责HCP句柄的启停、查询以及Xpert状态通知
    /// </summary>
    internal class HCP : EntityObjectRoot<string>, IHCP
    {
        #region const

        /// <summary>
        /// These are the exact texts that NotifyStateChanged passes to NotifyState, and they end up
        /// as the stored value in XpertState.xml.
        /// </summary>
        private const string xpertIdle = "Idle";
        private const string xpertBusy = "Busy";

        #endregion

        #region Fields
        /// <summary>
        /// HCP 目录
        /// </summary>
        private string hcpDir;

        /// <summary>
        /// 对象是否已销毁
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// HCP通信handle
        /// </summary>
        private EQCTransferHandle.EQCTransferHandle hcpHandle = null;

        /// <summary>
        /// 对象状态
        /// </summary>
        private HCPState state;

        /// <summary>
        /// 当前大机Work状态
        /// </summary>
        private HCPWorkState hcpWorkState;

        /// <summary>
        /// 当EQCMonitor.IsEnable==false，Eqcstate为false；当EQCMonitor.IsEnable==true时，根据有无EQC接收的质控结果确定Eqcstate的值
        /// </summary>
        private bool eqcState = true;

        /// <summary>
        /// Set by every Start call, even one that is rejected. NotifyState combines it with the
        /// file name, so it should point to a directory before the first state change is reported.
        /// </summary>
        private string hcpDataDir = string.Empty;

        #endregion

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="id">实体标识。</param>
        /// <param name="mqiDir">HCP目录。</param>
        public HCP(string id, string mqiDir)
            : base(id)
        {
            // A new object is Idle, so the first Start call is accepted. No handle is opened until
            // Start runs.
            this.hcpDir = mqiDir;
            this.state = HCPState.Idle;
        }
        #region 析构函数
        /// <summary>
        /// 对象销毁函数。
        /// </summary>
        ~HCP()
        {
            // A finalizer pass runs Dispose(false), which still calls Stop. An open handle is
            // therefore closed even if Dispose was never called.
            Dispose(false);
        }
        #endregion

        /// <summary>
        /// 当EQCMonitor.IsEnable==false，Eqcstate为false；当EQCMonitor.IsEnable==true时，根据有无EQC接收的质控结果确定Eqcstate的值
        /// </summary>
        public bool EQCState
        {
            // Reads under the same instance lock that UpdateEQCState and EQCStateInternal use for
            // writing, so the value is never read in the middle of a write.
            get
            {
                bool locked = false;
                try
                {
                    Monitor.Enter(this, ref locked);
                    return this.eqcState;
                }
                finally
                {
                    if (locked)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the directory given to the constructor. It is separate from the data directory
        /// that Start sets and NotifyState writes into.
        /// </summary>
        public string HcpDir
        {
            get
            {
                return this.hcpDir;
            }
        }

        /// <summary>
        /// RuleProvider使用的一个接口，为true表示质控在控，否则失控。
        /// </summary>
        public bool EQCStateInternal
        {
            // Returns the same field as EQCState. This property also has a setter, so callers can
            // change the value through either this setter or UpdateEQCState.
            get
            {
                bool locked = false;
                try
                {
                    Monitor.Enter(this, ref locked);
                    return this.eqcState;
                }
                finally
                {
                    if (locked)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
            // Takes the same lock as UpdateEQCState, so the two writers replace the value one
            // after the other and the last write stays.
            set
            {
                bool locked = false;
                try
                {
                    Monitor.Enter(this, ref locked);
                   this.eqcState = value;
                }
                finally
                {
                    if (locked)
                    {
                        Monitor.Exit(this);
                    }
                }
            }
        }
       
        #region 功能接口
      

        /// <summary>
        /// HCP 启动
        /// </summary>
        /// <param name="datPath">dat文件路径</param>
        /// <returns>启动是否成功</returns>
        public bool Start(string datPath)
        {
            // result holds the Open outcome. tracallog becomes true only when the method reaches
            // Running, which turns off the trace entry in the finally block.
            bool result = false;
            bool tracallog = false;
            HCPState currentState = HCPState.None;
            // Stored before the state check, so a call rejected because the object is already
            // Running still changes the directory used for XpertState.xml.
            this.hcpDataDir = datPath;
            try
            {
                // The state check, the handle creation and the state change happen under one lock.
                // Two Start calls made at the same time therefore cannot both open a handle.
                lock (this)
                {
                    currentState = this.state;
                    // Only an Idle object may start. A second Start while Running returns false,
                    // and the handle that is already open stays in place.
                    if (HCPState.Idle != currentState)
                    {
                        return false;
                    }

                    // A fresh handle is created on every successful pass through the check, and it
                    // is assigned before Open is called.
                    hcpHandle = new EQCTransferHandle.EQCTransferHandle();
                    result = hcpHandle.Open();
                    // When Open fails, the state stays Idle, so a later Start can try again with
                    // another new handle.
                    if (!result)
                    {
                        GenericLogger<TraceLogger>.RecordInfo(
                          String.Format("HCP hcpHandle Open failed "));
                       
                        return false;
                    }

                    // Running is what allows Stop to proceed. Before this point, Stop returns
                    // false.
                    this.state = HCPState.Running;
                    tracallog = true;
                }

                return true;
            }
            finally
            {
                // Writes a trace entry only when the start did not succeed: the call was rejected,
                // Open failed, or an exception was thrown. The entry includes the state at that
                // moment.
                GenericLogger<TraceLogger>.RecordInfoIf(
                            !tracallog,
                            string.Format("HCP Start Finish state is {0} ",state));
            }
        }

        /// <summary>
        /// HCP 停止
        /// </summary>
        /// <returns>停止是否成功</returns>
        public bool Stop()
        {
            // tracallog is set only after the lock is left with the state at Idle. Any early
            // return therefore produces a trace entry.
            bool tracallog = false;
            HCPState currentState = HCPState.None;
            try
            {
                lock (this)
                {
                    currentState = this.state;
                    // Stop works only from Running. Calling it on an Idle object, including from
                    // Dispose after an earlier Stop, returns false and changes nothing.
                    if (HCPState.Running != currentState)
                    {
                        return false;
                    }

                    // The handle is closed and cleared before the state goes back to Idle. After
                    // this, GetHCPHandle returns null and every query returns false or null.
                    if (null != hcpHandle)
                    {
                        hcpHandle.Close();
                        hcpHandle = null;
                    }

                    this.state = HCPState.Idle;
                }

                tracallog = true;
                return true;
            }
            finally
            {
                // Writes a trace entry only when Stop did not run to the end, for example when the
                // object was not Running.
                GenericLogger<TraceLogger>.RecordInfoIf(
                            !tracallog,
                            string.Format("HCP Stop Finish state is {0} ", state));
            }
        }

        /// <summary>
        /// 查询项目靶值SD
        /// </summary>
        /// <param name="lotNo">lot号</param>
        /// <param name="isAbroad">设备HCP是否符合国外规定</param>
        /// <param name="data">查询包括靶值的项目数据</param>
        /// <returns>查询是否成功</returns>
        public bool HCPQueryTarget(string lotNo, bool isAbroad, out byte[] data)
        {
            // Both flags start as false. If GetHCPHandle returns null, the log shows
            // isHandleNull=true and queryRes=false.
            bool isHandleNull = false, queryRes = false;
            try
            {
                // The out value is set before any early return. With no handle, the caller
                // receives data as null and false.
                data = null;
                EQCTransferHandle.EQCTransferHandle HandleHCP = GetHCPHandle();

                // A null handle means Start has not succeeded or Stop has already run.
                isHandleNull = (null == HandleHCP);
                if (isHandleNull)
                {
                    return false;
                }

                //查询靶值,通讯层会特殊处理返回的结果
                queryRes = HandleHCP.IvdQueryTarget(lotNo, isAbroad, out data);
                // The query runs outside the lock on the snapshot taken by GetHCPHandle. A Stop
                // call made meanwhile clears the field but not this local reference.
                return queryRes;
            }
            finally
            {
                // Writes a trace entry whenever the query did not return true. The entry tells a
                // missing handle apart from a failed query.
                GenericLogger<TraceLogger>.RecordInfoIf(
                      (!queryRes),
                      "HCP.HCPQueryTarget:fail,isHandleNull is {0}, queryRes is {1}", isHandleNull, queryRes);
            }
        }

        /// <summary>
        /// 查询软件Information Package中lot和group的信息.
        /// </summary>
        /// <param name="serial">设备serial</param>                
        /// <returns>查询的信息是否成功，成功则返回新建的信息包.</returns>
        public EQCTransferHandle.EQCChannelDataDefine.RespQueryGroups? QueryLabGroup(string serial)
        {
            // ack stays null on every failure path, so the log and the return value agree.
            bool isHandleNill = false;
            EQCTransferHandle.EQCChannelDataDefine.RespQueryGroups? ack = null;
            bool resultInner = false;      

            try
            {
                EQCTransferHandle.EQCTransferHandle tempHandleHCP = GetHCPHandle();

                isHandleNill = (null == tempHandleHCP);
                if (isHandleNill)
                {
                    return null;
                }

                // The reply is a nullable struct. A null value means no group response was
                // received.
                ack = tempHandleHCP.IvdQueryLabGroup(serial );

                // Success here means only that a response value is present, not that its content
                // was checked.
                resultInner = ack.HasValue;

                return ack;
            }
            finally
            {
                // The entry includes the ack value itself, which is null whenever this entry is
                // written.
                GenericLogger<TraceLogger>.RecordInfoIf(
                      (!resultInner),
                      "HCP.QueryLabGroup:fail, isHandleNull is {0}, ack is {1}.",
                      isHandleNill, ack);
            }            
        }

        /// <summary>
        /// 查询 static information
        /// </summary>
        /// <param name="serial">设备serial</param>
        /// <param name="lotNo">lot号</param>
        /// <param name="groupId">group id</param>
        /// <param name="data">response的SDI栏</param>
        /// <returns>true表示成功，false表示失败</returns>
        public bool QueryGroupSdi(string serial, string lotNo, string groupId, out string data)
        {
            bool isHandleNull = false, resultInner = false;
            try
            {
                // data starts as an empty string, not null. A caller that finds no handle receives
                // an empty string and false.
                data = string.Empty;
                EQCTransferHandle.EQCTransferHandle HandleHCP = GetHCPHandle();

                isHandleNull = (null == HandleHCP);
                if (isHandleNull)
                {
                    return false;
                }

                // The handle method takes the arguments in the order serial, lotNo, groupId, the
                // same order as this method's parameters.
                resultInner = HandleHCP.IvdQueryGroupSdi(serial, lotNo, groupId, out data);

                return resultInner;

            }
            finally
            {
                // Written on any false result, but only the handle-null flag is recorded.
                GenericLogger<TraceLogger>.RecordInfoIf(
                      (!resultInner),
                      "HCP.QueryGroupSdi:fail, isHandleNull is {0}.",
                      isHandleNull);
            }
        }

        /// <summary>
        /// 查询 production information
        /// </summary>
        /// <param name="serial">设备serial</param>             
        /// <param name="groupId">group id</param>
        /// <param name="level">quality control level</param>
        /// <param name="data">response的PI栏</param>
        /// <returns>true表示成功，false表示失败</returns>      
        public bool QueryGroupPi(string serial, string groupId,
            EQCTransferHandle.EQCChannelDataDefine.QualityControlLevel level, out string data)
        {
            bool isHandleNull = false, resultInner = false;
            try
            {
                // data starts as an empty string so the out parameter is assigned on the
                // early-return path.
                data = string.Empty;
                EQCTransferHandle.EQCTransferHandle HandleHCP = GetHCPHandle();

                isHandleNull = (null == HandleHCP);
                if (isHandleNull)
                {
                    return false;
                }

                // The handle method expects level before groupId, which is the reverse of this
                // method's parameter order.
                resultInner = HandleHCP.IvdQueryGroupPi(serial, level, groupId, out data);

                return resultInner;
            }
            finally
            {
                // As in the other queries, the trace entry is written on any false result.
                GenericLogger<TraceLogger>.RecordInfoIf(
                      (!resultInner),
                      "HCP.QueryGroupPi:fail, isHandleNull is {0}.",
                      isHandleNull);
            }
        }

        /// <summary>
        ///  设置当前lot和group 到HCP.接收命令0x0000,回复result=0x00表示设置成功.
        /// </summary>
        /// <param name="serial">软件serial</param>
        /// <param name="lotNo">lot</param>
        /// <param name="revision">group id</param>
        /// <returns> 设置是否成功</returns>
        public bool PollGroupSdi(string serial, string lotNo, string revision)
        {
            // atcionOK is whether the exchange with the handle succeeded. result is the handle's
            // out value, which this method treats as the setting's outcome.
            bool isHandleNull = false;
            bool atcionOK = false;
            bool result = false;
            try
            {
                EQCTransferHandle.EQCTransferHandle HandleHCP = GetHCPHandle();
                isHandleNull = (null == HandleHCP);
                if (isHandleNull)
                {
                    return false;
                }

                // The handle reports two things: whether the call went through (the return value)
                // and the setting's outcome (the out value).
                atcionOK = HandleHCP.IvdPollGroupSdi(serial, lotNo, revision, out result);

                // The method returns true only when both are true. If the call failed, the out
                // value is ignored.
                return atcionOK ? result : false;
            }
            finally
            {
                // The trace is written only when the exchange itself failed. A completed exchange
                // that reports failure in its out value returns false without a log entry.
                GenericLogger<TraceLogger>.RecordInfoIf(
                      (!atcionOK),
                      "HCP.PollGroupSdi:fail, isHandleNull is {0}.",
                      isHandleNull);
            }
        }
        #endregion

        #region implement interface IDisposable
        /// <summary>
        ///  HCP对象销毁
        /// </summary>
        public void Dispose()
        {
            // Disposing stops the communication, and SuppressFinalize then prevents the finalizer
            // from running Stop a second time.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region 内部主要函数

        /// <summary>
        /// 通知设备Xpert状态改变
        /// </summary>
        public void NotifyStateChanged(bool isLabXpertIdle)
        {
            string notifyValue = string.Empty;
            bool isNotify = false;

            // The boolean is mapped to the work-state enum so it can be compared with the last
            // value reported.
            HCPWorkState currState = isLabXpertIdle ? HCPWorkState.Idle : HCPWorkState.Busy;

            bool locked = false;
            try
            {
                Monitor.Enter(this, ref locked);
                // A notification is sent only when the state differs from the stored one.
                // Reporting Busy twice in a row writes the file once.
                if (this.hcpWorkState != currState)
                {
                    notifyValue = isLabXpertIdle ? xpertIdle : xpertBusy;
                    this.hcpWorkState = currState;
                    isNotify = true;
                }
            }
            finally
            {
                if (locked)
                {
                    Monitor.Exit(this);
                }
            }

            // The file write happens after the lock is released, so other methods that use the
            // instance lock do not wait on disk I/O.
            if (isNotify)
            {
                this.NotifyState(notifyValue);
            }
        }
        #endregion

        #region private functions
        /// <summary>
        /// 销毁。
        /// </summary>
        /// <param name="isDisposing">是否正在进行销毁。</param>
        protected virtual void Dispose(
            bool isDisposing)
        {
            bool locked = false;
            try
            {
                // Monitor is re-entrant on the same thread, so the lock that Stop takes inside
                // this block does not block.
                Monitor.Enter(this, ref locked);

                
                // Runs for both true and false, so the finalizer path also closes an open handle.
                this.Stop();

                this.isDisposed = true;
            }
            finally
            {
                if (locked)
                {
                    Monitor.Exit(this);
                }
            }
        }    


        /// <summary>
        /// 仪器状态
        /// </summary>
        /// <param name="state">状态</param>
        private void NotifyState(string state)
        {
            // result is set only by a successful UpdateConfigData call. An exception leaves it
            // false, so the finally block writes a trace entry.
            bool result = false;
            string tempXPertStatefilePath = string.Empty;

            try
            {
                // build the file path.

                bool locked = false;
                try
                {
                    // Only reading hcpDataDir is done under the lock. Building the config object
                    // and writing it happen outside the lock.
                    Monitor.Enter(this, ref locked);

                    // The file is always named XpertState.xml and sits in the directory passed to
                    // the last Start call.
                    tempXPertStatefilePath = Path.Combine(this.hcpDataDir, "XpertState.xml");
                }
                finally
                {
                    if (locked)
                    {
                        Monitor.Exit(this);
                    }
                }

               
                // The state text (Idle or Busy) goes into a config object whose single field
                // ConfigKeeper stores under the XpertState key.
                XpertStateConfig xpertstate = new XpertStateConfig(state);
                // UpdateConfigData reports success as a boolean. A false result is traced in the
                // finally block without an exception.
                result = ConfigKeeper.UpdateConfigData(tempXPertStatefilePath, xpertstate);
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                // Every exception is logged. Only those that ExceptionHelper classes as critical
                // are rethrown; the others are absorbed and the method returns normally.
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
            finally
            {
                // This message is written both when the update returns false and when an exception
                // was absorbed.
                GenericLogger<TraceLogger>.RecordInfoIf(
                        !result,
                        "HCP.NotifyState：failed.");
            }
        }

        /// <summary>
        /// 更新EQC质控结果状态
        /// </summary>
        /// <param name="state">EQC质控状态，true：在控，false：失控</param>
        public void UpdateEQCState(bool state)
        {
            bool isUpdated = false;
            try
            {
                // isUpdated is the lock-taken flag for Monitor.Enter, not a flag that the value
                // changed. The exit in the finally block depends on it.
                Monitor.Enter(this, ref isUpdated);
                this.eqcState = state;
            }
            finally
            {
                if (isUpdated)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Returns the current handle reference read under the lock, or null when the object is not
        /// Running. Callers use this snapshot without holding the lock.
        /// </summary>
        private EQCTransferHandle.EQCTransferHandle GetHCPHandle()
        {
            bool isShelkLock = false;
            EQCTransferHandle.EQCTransferHandle temHandle;
            try
            {
                // Reading under the lock makes sure the caller sees the value written by the most
                // recent Start or Stop.
                Monitor.Enter(this, ref isShelkLock);
                temHandle = this.hcpHandle;
            }
            finally
            {
                if (isShelkLock)
                {
                    Monitor.Exit(this);
                }
            }
            return temHandle;
        }

        /// <summary>
        /// 检查是否是有效的HCP句柄。
        /// </summary>
        /// <param name="handle">待检查的句柄</param>
        /// <returns>是否为当前句柄</returns>
        internal bool IsActiveHCPHandle(EQCTransferHandle.EQCTransferHandle handle)
        {
            bool locked = false;
            bool isActivehandle;
            try
            {
                Monitor.Enter(this, ref locked);
                // The casts to object force a reference comparison, so only the same handle
                // instance counts as active. When both values are null (after Stop, with a null
                // argument), the result is true.
                isActivehandle = ((object)this.hcpHandle == (object)handle);
            }
            finally
            {
                if (locked)
                {
                    Monitor.Exit(this);
                }
            }
            // The result is a snapshot. A Stop or Start that runs after the lock is released can
            // make it out of date.
            return isActivehandle;
        }
        #endregion
    }
}
