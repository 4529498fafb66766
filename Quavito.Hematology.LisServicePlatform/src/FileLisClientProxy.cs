/*
 * Sends result objects to a LIS by writing each one as a timestamped .dat file into a result
 * directory, and picks up order files from a worksheet directory, all on one BackgroundWorker.
 * PostResult starts the worker if needed and queues an Evt task. On each pass the worker ensures
 * the directories exist and are shared, refreshes the link state, then scans, parses, announces
 * and deletes order files. It then waits up to two seconds for one queued task and writes it
 * through a protocol controller built from the current environment. The context is guarded by
 * Syncobject, lisState by lock(this), and exitEvent is signaled whenever no worker is running,
 * which OnClose relies on before disposing anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Security;
using System.Threading;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// 基于文件的LIS客户端代理类
    /// <para>业务说明：</para>
    /// 结果发送的实现(客户端适配器) 
    /// </summary>
    public class FileLisClientProxy : LisProxy, ILisClientProxy
    {
        /// <summary>
        /// 桌面共享命令行实现文件
        /// </summary>
        private const string NetProcessName = "net.exe";

        /// <summary>
        /// 线程退出事件
        /// </summary>
        private EventWaitHandle exitEvent;

        /// <summary>
        /// 任务队列处理线程
        /// </summary>
        private BackgroundWorker work;

        /// <summary>
        /// 待发送的测试结果缓存队列
        /// </summary>
        private BlockQueue<LisSendTask> taskqueue;

        /// <summary>
        /// 控制任务执行的上下文
        /// </summary>
        private LisClientProxyContext context;

        /// <summary>
        /// 物理下位机通讯包装对象
        /// </summary>
        private EmptyLisStream stream;

        /// <summary>
        /// Lis链路连接状态
        /// </summary>
        private LisStreamState lisState;

        #region 构造

        /// <summary>
        /// 构造函数
        /// </summary>          
        /// <param name="srcLogger">消息记录器</param>
        public FileLisClientProxy(ILisLogger srcLogger)
            : base(srcLogger)
        {
            // The same stream object is handed to every controller built in GetController and
            // PraseWorksheetOrder. It is disposed last in OnClose, after the worker has exited.
            this.stream = new EmptyLisStream(srcLogger);
            this.context = new LisClientProxyContext();
            this.taskqueue = new BlockQueue<LisSendTask>();
            // The event starts signaled, meaning no worker is running. ThreadEntry resets it on
            // entry and sets it in its finally block. StartWorkThread polls it to learn that the
            // worker really started. OnClose blocks on it, so a proxy whose worker never ran
            // closes without waiting.
            this.exitEvent = new EventWaitHandle(true, EventResetMode.ManualReset); // 手动重置,开启/关闭时闪断.            
            this.work = new BackgroundWorker();
            // Without this, CancelAsync in OnClose would throw instead of setting
            // CancellationPending, which OnHandleTasks, GetController and DoSendObject poll in
            // order to stop.
            this.work.WorkerSupportsCancellation = true;
            // ThreadEntry runs on a pool thread once for each RunWorkerAsync call.
            this.work.DoWork += new DoWorkEventHandler(this.ThreadEntry);
        }

        #endregion

        #region 公开的属性和方法

        /// <summary>
        /// 任务完成事件
        /// </summary>
        public event EventHandler<LisWorkFinishEventArgs> WorkFinished;

        /// <summary>
        /// 进度更新事件
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        /// <summary>
        /// 工作单到达事件
        /// </summary>
        public event EventHandler<OrderArrivedEventArgs> OrderArrived;

        /// <summary>
        /// LIS连接状态改变事件
        /// </summary>
        public event EventHandler<LisProxyConnectionStateChangedEventArgs> ConnectionStateChanged;

        /// <summary>
        /// 获取客户端任务个数
        /// </summary>
        public int TaskCount
        {
            // Counts queued tasks plus the one being sent: three queued with IsSending true gives
            // 4. IsSending is only true from GetController until DoTask's finally block, so a task
            // that has been dequeued but has no controller yet is not counted.
            get
            {
                int ret;
                lock (this.Syncobject)
                {
                    ret = this.taskqueue.Count;
                    if (this.context.IsSending)
                    {
                        ret++;
                    }
                }

                return ret;
            }
        }

        /// <summary>
        /// 置获取当前的LIS环境
        /// </summary>
        public LisEnvironment Environment
        {
            get
            {
                LisEnvironment temp;
                lock (this.Syncobject)
                {
                    temp = this.context.Environment;
                }
                return temp;
            }

            set
            {
                // A null environment is rejected before any lock is taken. A disposed proxy, or an
                // environment that compares equal with ==, leaves the context and the shares
                // untouched.
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }

                LisEnvironment tempValue;
                lock (this.Syncobject)
                {
                    if (this.IsDisposed || this.context.Environment == value)
                    {
                        return;
                    }

                    // The context keeps the result of Clone rather than the caller's object, and
                    // the convertor logger is filled in on that stored instance.
                    tempValue = (LisEnvironment)value.Clone();
                    this.context.Environment = tempValue;
                    this.context.Controller = null; ////当下位机参数发生变化的时候，应防止由于下位机参数变化导致的控制器参数不匹配.

                    // A convertor that has no logger is given the proxy's internal logger, so
                    // conversion messages go to the same log as the rest of the proxy.
                    if (null != tempValue && tempValue.Convertor != null && tempValue.Convertor.Logger == null)
                    {
                        tempValue.Convertor.Logger = this.internalLogger;
                    }

                    // Passing true reapplies net share to both final directories even if they
                    // already exist. This runs while Syncobject is held, so other locked members
                    // wait for net.exe to finish.
                    this.CreateSharedDir(true); ////任何一个值都存在就应设置共享.                        
                }
            }
        }

        /// <summary>
        /// 链路连接状态
        /// </summary>
        public override LisStreamState LisState
        {
            get
            {
                // lisState uses lock(this), not Syncobject. UpdateLisState writes it under the
                // same lock, so readers never see a state half way through an update.
                lock (this)
                {
                    return this.lisState;
                }
            }
        }

        #endregion

        #region ILisClientProxy Members

        /// <summary>
        /// 激活工作线程(该接口用于这些通讯方式,当下位机有数据发送至Lis)
        /// <para>如果下位机有事件性的数据要发送至LIS,检测是否有数据到达,</para>
        /// <para>该功能不是该类的主要功能,主要投递发送的数据至LIS服务器.</para>
        /// </summary>
        /// <returns>若启动,返回true;否则返回false</returns>
        public bool StartActiveWork()
        {
            // Order-file scanning only happens on the worker, so starting it here is what enables
            // OrderArrived. It returns false if the proxy is disposed or the worker did not signal
            // its start within about three seconds.
            return this.StartWorkThread();
        }

        /// <summary>
        /// 发布任意对象至LIS系统(如测试结果)
        /// </summary>
        /// <param name="result">测试结果集</param>
        /// <returns>发布成功，返回true，否则返回false</returns>
        public bool PostResult(object result)
        {
            // The null check comes before the worker is started, so a null result never starts it.
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }

            // When the worker cannot be started, nothing is queued and no WorkFinished event will
            // ever be raised for this result.
            if (!this.StartWorkThread())
            {
                return false;
            }

            // Evt tasks are written as result files in DoSendObject and are reported with the
            // false flag in ReportTaskFinished.
            this.taskqueue.Enqueue(new LisSendTask(LisMsgType.Evt, result));

            return true;
        }

        /// <summary>
        /// 发布查询LIS请求（如病人信息的查询）
        /// </summary>
        /// <param name="query">查询数据集</param>
        /// <returns>若发布成功,返回true;否则,返回false</returns>
        public bool PostQuery(object query)
        {
            // Queries are not supported by this file proxy: nothing is queued and the caller
            // always gets false.
            return false;
        }

        #endregion

        #region 成员方法

        /// <summary>
        /// 自定义任务完成事件处理
        /// <para>注意：引发完成事件时，调用 OnWorkFinished 方法，以允许调用类处理该事件。</para>   
        /// </summary>
        /// <param name="e">完成的LIS工作</param>
        protected virtual void OnWorkFinished(LisWorkFinishEventArgs e)
        {
            // This is called on the worker thread. A subscriber's exception is logged and
            // swallowed unless IsCritialException says otherwise, so a faulty handler does not end
            // the task loop.
            try
            {
                var temp = this.WorkFinished;
                if (temp != null)
                {
                    temp(this, e);
                }
            }
            catch (Exception x)
            {
                LisRecorder.RecordInfo(this.internalLogger, x);
                if (ExceptionHelper.IsCritialException(x))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 关闭服务.
        /// </summary>
        protected override void OnClose()
        {
            // The order matters here. First cancellation is requested and the queue flushed, then
            // an in-flight send is cancelled. Only after the worker's finally block has set
            // exitEvent are the queue, worker, event and stream disposed, because ClearTaskQueue
            // still uses the queue and the event during that finally block.
            this.work.CancelAsync();
            this.taskqueue.Flush();
            var controllor = this.context.Controller;
            // DoTask's finally block sets Controller back to null, so it is read once into a local
            // and cancelled only while a send is in progress.
            if (this.context.IsSending && controllor != null)
            {
                controllor.Cancel();
            }

            // There is no timeout. It returns at once if the worker never started, because the
            // event begins signaled.
            this.exitEvent.WaitOne();

            //// 释放资源
            this.taskqueue.Dispose();
            this.work.Dispose();
            this.exitEvent.Dispose();
            this.stream.Dispose();
        }

        /// <summary>
        /// 是否是远程目录
        /// </summary>
        /// <param name="dir">目录路径</param>
        /// <returns></returns>
        private static bool IsRemoteDir(string dir)
        {
            // Only a path that starts with two backslashes, such as a \\host\share path, counts as
            // remote. Null or empty is treated as local.
            return !string.IsNullOrEmpty(dir) && dir.StartsWith(@"\\");
        }

        /// <summary>
        /// 获取结果文件存储目录
        /// </summary>
        /// <param name="lisDir">LIS通讯目录</param>
        /// <param name="orgDir">原始目录</param>
        /// <returns>存储目录</returns>
        private static string GetResultFinalDir(string lisDir, string orgDir)
        {
            // An empty return means "no directory". CreateSharedDir and CreateWorksheetOrder then
            // skip the directory, and IsDirectoryAccessable reports false.
            if (string.IsNullOrEmpty(lisDir))
            {
                return string.Empty;
            }

            // A UNC result path is not written to directly. Files go to the fixed Cal2Lis_Internal
            // folder under the communication directory, so lisDir C:\Lis with a \\srv\res path
            // gives C:\Lis\Cal2Lis_Internal, while a relative "Result" gives C:\Lis\Result. A
            // rooted orgDir such as D:\Out is returned as-is by Path.Combine.
            if (IsRemoteDir(orgDir))
            {
                return Path.Combine(lisDir, "Cal2Lis_Internal");
            }

            return Path.Combine(lisDir, orgDir);
        }

        /// <summary>
        /// 获取工作单存储目录
        /// </summary>
        /// <param name="lisDir">LIS通讯目录</param>
        /// <param name="orgDir">原始目录</param>
        /// <returns>存储目录</returns>
        private static string GetWorksheetFinalDir(string lisDir, string orgDir)
        {
            if (string.IsNullOrEmpty(lisDir))
            {
                return string.Empty;
            }

            // This mirrors GetResultFinalDir: a UNC worksheet path maps to the Lis2Cal_Internal
            // folder under the communication directory.
            if (IsRemoteDir(orgDir))
            {
                return Path.Combine(lisDir, "Lis2Cal_Internal");
            }

            return Path.Combine(lisDir, orgDir);
        }

        /// <summary>
        /// 获取代理程序指定状态是否开启
        /// </summary>
        /// <param name="stateKey">状态键</param>
        /// <returns></returns>
        private bool IsProxyLisStateOn(string stateKey)
        {
            // The method returns true only for the first line beginning with "key=" whose
            // remainder is exactly "ON". There is no trimming and case matters, so
            // "Cal2LisState=ON" passes while "Cal2LisState=on" or "Cal2LisState= ON" do not. A
            // missing file or a missing key reads as off.
            string prevkey = stateKey + "=";
            string path = Path.Combine(this.Environment.LisCommunicationDir, "LisState.ini");
            bool ret = false;
            try
            {
                // FileShare.ReadWrite lets the file be read while another process holds it open
                // for writing.
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        while (!sr.EndOfStream)
                        {
                            string line = sr.ReadLine();
                            if (string.IsNullOrEmpty(line))
                            {
                                continue;
                            }

                            if (line.StartsWith(prevkey))
                            {
                                ret = "ON" == line.Substring(prevkey.Length);
                                break;
                            }
                        }
                    }
                }
            }
            catch (FileNotFoundException fx)
            {
                // Each of the listed access failures is logged and leaves ret false, so the flag
                // reads as off.
                LisRecorder.RecordInfo(this.internalLogger, fx);
            }
            catch (SecurityException sx)
            {
                LisRecorder.RecordInfo(this.internalLogger, sx);
            }
            catch (DirectoryNotFoundException dx)
            {
                LisRecorder.RecordInfo(this.internalLogger, dx);
            }
            catch (UnauthorizedAccessException ux)
            {
                LisRecorder.RecordInfo(this.internalLogger, ux);
            }

            return ret;
        }

        /// <summary>
        /// 启动工作线程
        /// </summary>
        /// <returns>成功返回true,否则返回false</returns>
        private bool StartWorkThread()
        {
            lock (this.Syncobject)
            {
                // The IsDisposed check and the start happen under one lock, so no new worker is
                // launched after disposal begins.
                if (this.IsDisposed)
                {
                    return false;
                }

                // RunWorkerAsync throws if the worker is busy, so an already running worker is
                // simply reused.
                if (!this.work.IsBusy)
                {
                    this.work.RunWorkerAsync();
                }
            }

            // The loop checks at 0, 500, 1000, 1500, 2000 and 2500 ms, sleeping 500 ms after each
            // check, for a wait of up to about three seconds. An unsignaled exitEvent means
            // ThreadEntry has reset it, so a running worker returns true on the first check. Once
            // disposed, the sleeps are skipped and the loop ends quickly.
            for (int count = 0; count < 3 * 1000; count += 500) //// 检测线程是否已经退出然后启动,最多检测3秒.
            {
                if (!this.exitEvent.WaitOne(0))
                {
                    return true;
                }

                if (!this.IsDisposed)
                {
                    Thread.Sleep(500);
                }
            }

            return false;
        }

        /// <summary>
        /// 更新LIS连接状态
        /// </summary>
        private void UpdateLisState()
        {
            // The previous state is captured first so that the finally block can raise
            // ConnectionStateChanged only when the state actually changed.
            LisStreamState prevState = this.LisState;

            try
            {
                // For a UNC result path, connectivity is taken from the Cal2LisState flag in
                // LisState.ini. For a local path, it is taken from whether the mapped final result
                // directory exists.
                if (IsRemoteDir(this.Environment.ResultDirectory))
                {
                    if (!this.IsProxyLisStateOn("Cal2LisState"))
                    {
                        lock (this)
                        {
                            this.lisState = LisStreamState.Fault;
                        }

                        return;
                    }
                }
                else if (!this.IsDirectoryAccessable(GetResultFinalDir(this.Environment.LisCommunicationDir, this.Environment.ResultDirectory)))
                {
                    lock (this)
                    {
                        this.lisState = LisStreamState.Fault;
                    }

                    return; ////如果写目录出错就认为通讯出错，后面任务处理时会继续尝试创建该目录。
                }

                // The worksheet side is checked only for a two-way LIS, using the Lis2CalState
                // flag or the worksheet directory in the same way as the result side.
                if (this.Environment.LisIsTwoWay)
                {
                    if (IsRemoteDir(this.Environment.WorksheetDirectory))
                    {
                        if (!this.IsProxyLisStateOn("Lis2CalState"))
                        {
                            lock (this)
                            {
                                this.lisState = LisStreamState.Fault;
                            }

                            return;
                        }
                    }
                    else if (!this.IsDirectoryAccessable(GetWorksheetFinalDir(this.Environment.LisCommunicationDir, this.Environment.WorksheetDirectory)))
                    {
                        lock (this)
                        {
                            this.lisState = LisStreamState.Fault;
                        }

                        return; ////如果写目录出错就认为通讯出错，后面任务处理时会继续尝试创建该目录。
                    }
                }

                lock (this)
                {
                    // Idel is reached only when every required check passes. This method never
                    // sets Work.
                    this.lisState = LisStreamState.Idel;
                }
            }
            finally
            {
                // The check sits in finally so the change event also fires on the early returns
                // that set Fault.
                if (prevState != this.LisState)
                {
                    DelegateHelper.RaiseEvent<LisProxyConnectionStateChangedEventArgs>(this.ConnectionStateChanged, this, new LisProxyConnectionStateChangedEventArgs(false, IsLisConnected(prevState), IsLisConnected(this.LisState)));
                }
            }
        }

        /// <summary>
        /// LIS 通讯线程方法
        /// </summary>       
        /// <param name="sender">消息发开者</param>
        /// <param name="e">参数信息</param>
        private void ThreadEntry(object sender, DoWorkEventArgs e)
        {
            try
            {
                LisRecorder.RecordInfo(this.internalLogger, "LisClientProxy.ThreadEntry:entry");
                // The event is reset only while the proxy is not disposed, so StartWorkThread
                // keeps seeing a signaled event and returns false after disposal.
                lock (this.Syncobject)
                {
                    if (!this.IsDisposed)
                    {
                        this.exitEvent.Reset();
                    }
                }

                this.OnHandleTasks();
            }
            finally
            {
                // Leftover tasks are reported as UserAborted before exitEvent is set. OnClose
                // therefore resumes only after those WorkFinished events have been raised, and
                // then the base exit hook runs.
                this.ClearTaskQueue();
                this.exitEvent.Set();
                this.OnLisProxyExitWork();
                LisRecorder.RecordInfo(this.internalLogger, "LisClientProxy.ThreadEntry:leave");
            }
        }

        /// <summary>
        /// 清空任务队列.
        /// </summary>
        private void ClearTaskQueue()
        {
            // Each pass flushes the queue and then tries a zero-timeout dequeue. Every task still
            // found is finished with progress 100 and UserAborted, and the loop ends when nothing
            // is returned.
            LisSendTask task = null;

            while (true)
            {
                this.taskqueue.Flush();
                if (!this.taskqueue.Dequeue(out task, 0))
                {
                    return;
                }

                task.ProgressPercentage = 100;
                task.ErrorCode = LisErrorCode.UserAborted;
                this.ReportTaskFinished(task);
            }
        }

        /// <summary>
        /// 处理任务.
        /// </summary>
        private void OnHandleTasks()
        {
            // One tracker lives for the whole worker run, so order-file states carry over from
            // pass to pass. A fresh tracker is created each time the worker starts.
            LisFileOrder lisFileOrder = new LisFileOrder();
            while (!this.work.CancellationPending)
            {
                LisSendTask task = null;
                this.CreateSharedDir(false); ////每次任务扫描检测共享目录是否存在,不存在则初始化创建共享.
                this.UpdateLisState(); ////每次检测更新LIS连接状态.
                this.HandleWorksheetOrder(lisFileOrder);////每次检测工作单文件并通知工作单.

                // With an empty queue, a full pass repeats about every two seconds. At most one
                // task is handled per pass, so directory, state and order checks run between
                // tasks.
                if (this.taskqueue.Dequeue(out task, 2000)) ////休息该时间片再次检测.
                {
                    try
                    {
                        // DoingTask is set before the first progress report so that
                        // ReportTaskProgress has a task to describe.
                        this.context.DoingTask = task;
                        this.ReportTaskProgress();
                        this.DoTask(task);
                    }
                    catch (Exception x)
                    {
                        // An exception from DoTask or the progress handler is recorded on the task
                        // as Unknown, and the finally block still reports it.
                        LisRecorder.RecordInfo(this.internalLogger, x);
                        if (task != null)
                        {
                            task.ErrorCode = LisErrorCode.Unknown;
                            task.ErrorDetail = x.Message;
                        }
                    }
                    finally
                    {
                        // The finally block reports the final progress and then the finish event,
                        // and only then clears DoingTask.
                        this.ReportTaskProgress();
                        this.ReportTaskFinished(task);
                        this.context.DoingTask = null;
                    }
                }
            }
        }

        /// <summary>
        /// LIS是否连接
        /// </summary>
        /// <param name="state">状态值</param>
        /// <returns>连接返回Ture，否则返回False</returns>
        private bool IsLisConnected(LisStreamState state)
        {
            // Idel and Work count as connected. Any other state, such as Fault, does not.
            return state == LisStreamState.Idel || state == LisStreamState.Work;
        }

        /// <summary>
        /// 处理任务项.
        /// </summary>
        /// <param name="task">待处理的任务</param>
        private void DoTask(LisSendTask task)
        {
            LisEnvironment envir = null;

            // A null controller means either no environment (LisEnvironmentInvalid) or
            // cancellation (UserAborted). The task is marked 100 and returns before the try.
            // IsSending does not need resetting here, because GetController sets it only when it
            // returns a controller.
            IProtocolController controllor = this.GetController(task, out envir); ////准备协议控制器，该类封闭了协议的实现细节,如果失败,则返回null.
            if (controllor == null)
            {
                task.ProgressPercentage = 100;
                return;
            }

            try
            {
                // Directories are ensured again here because the network may have dropped since
                // the loop's own check.
                this.CreateSharedDir(false); ////发送过程可能网络断开无法创建

                ////控制器是可用的,则根据任务类型调用相测试结果或质控结果文件写入.
                this.DoSendObject(envir, task, controllor);

                ////成功完成了任务.
                task.ProgressPercentage = 100;

                // Progress 100 marks the task as complete, not as successful. Success is carried
                // only by ErrorCode, which this log line records.
                LisRecorder.RecordInfo(this.internalLogger, "send is {0}, error code is {1} .", task.ErrorCode == LisErrorCode.Success, task.ErrorCode);
            }
            catch (LisOptException x)
            {
                // A LisOptException supplies its own code and detail, unlike the generic Unknown
                // case below.
                LisRecorder.RecordInfo(this.internalLogger, x);
                task.ErrorCode = x.ErrorCode;
                task.ErrorDetail = x.ErrorDetail;
            }
            catch (Exception x)
            {
                LisRecorder.RecordInfo(this.internalLogger, x);
                task.ErrorCode = LisErrorCode.Unknown;
                task.ErrorDetail = x.Message;
            }
            finally
            {
                // Clearing both values under Syncobject stops TaskCount from counting this task
                // and keeps OnClose from cancelling a controller that has already finished.
                lock (this.Syncobject)
                {
                    this.context.IsSending = false;
                    this.context.Controller = null;
                }
            }
        }

        /// <summary>
        /// 获取控制器
        /// </summary>
        /// <param name="task">将要执行的任务</param>
        /// <param name="envir">环境变量</param>
        /// <returns>返回控制器</returns>
        private IProtocolController GetController(LisSendTask task, out LisEnvironment envir)
        {
            // The environment in force at dequeue time is used, and a new controller is built for
            // every task.
            envir = this.context.Environment;                                                                    ////从执行上下文获取LIS环境变量.
            if (null == envir)                                                                                   ////如果环境对象为null,则出现了严重错误.
            {
                this.LastErrorCode = LisErrorCode.LisEnvironmentInvalid;
                task.ErrorCode = this.LastErrorCode;
                return null;
            }

            // The stream is assigned in the constructor and not cleared in this class, so the
            // first pass normally returns a controller. The UserAborted line is reached when
            // cancellation is already pending on entry. Setting IsSending and Controller here is
            // what lets TaskCount and OnClose see the send.
            while (!this.work.CancellationPending)                                                               ////如果线程没有退出继续.
            {
                if (this.stream != null && null != envir)                                                  ////如果物理通讯对象以及LIS环境对象都有效,则构造控制器.
                {
                    this.context.IsSending = true;                                                               ////发送标志据说发送中
                    this.context.Controller = ProtocolController.New(envir, this.stream);     ////根据协议构造控制器.
                    return this.context.Controller;                                                              ////返回控制器
                }
            }

            task.ErrorCode = LisErrorCode.UserAborted;                                                           ////当线程用户停止该线程时,退出构造控制器.
            return null;
        }

        /// <summary>
        /// 处理发送消息对象.
        /// </summary>
        /// <param name="envir">LIS环境配置</param>
        /// <param name="task">待发送的消息对象</param>
        /// <param name="controllor">协议控制器</param>
        private void DoSendObject(LisEnvironment envir, LisSendTask task, IProtocolController controllor)
        {
            string finalFileName = string.Empty;
            LisMessage msg = controllor.CreateEmptyMsg();                                  ////创建一个协议可发送的消息对象
            msg.MsgType = task.MsgType;                                                    ////设置消息类型
            msg.Protocol = envir.Protocol;                                                 ////设置消息使用的协议
            // Every task takes a new message id, even one that is cancelled just below. Copying it
            // to task.MsgId records which message carried the task.
            msg.MsgId = LisMessage.Increment;                                              ////每次消息ID增加1
            msg.Encoder = envir.Encoder;                                                   ////设置消息使用的编码形式
            task.MsgId = msg.MsgId;                                                        ////相关任务和消息的消息ID号相等.

            // Cancellation is checked after the message is prepared but before any file is
            // written.
            if (this.work.CancellationPending)                                             ////如果用户请求终止线程.
            {
                task.ProgressPercentage = 100;
                task.ErrorCode = LisErrorCode.UserAborted;
                return;
            }

            switch (task.MsgType)                                                          ////根据协议消息类型处理将该类消息写到物理通讯对象的具体实现细节.
            {
                // These types are only logged. ErrorCode is left as it was, and Cmd tasks still
                // get a finish event with the true flag.
                case LisMsgType.None:
                case LisMsgType.Cmd:
                case LisMsgType.Ack:
                    LisRecorder.RecordInfo(this.internalLogger, "DoSendObject type is {0}", task.MsgType);
                    break;
                case LisMsgType.Evt:                                                       ////结果消息的处理

                    ////将上送的对象通过转换程序转化为普通消息对象.
                    if (!envir.Convertor.ToMessage(task.PostValue, msg))
                    {
                        task.ProgressPercentage = 100;
                        task.ErrorCode = LisErrorCode.ObjectToMessage;
                        break;
                    }

                    // The summary becomes the file name suffix. GetFullFilePath puts a 17-digit
                    // timestamp in front of it and ".dat" after it.
                    finalFileName = envir.Convertor.GetFileSummary(task.PostValue);

                    this.internalLogger.Begin(task.PostValue);                             //// 记录日志
                    this.internalLogger.Append(string.Format("{0} Begin Write Data", DateTimeHelper.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));  //// 记录日志
                    // GetFullFilePath returns an empty string when listing the result directory
                    // fails.
                    controllor.Write(msg, this.GetFullFilePath(finalFileName));            ////将消息发送至控制器的物理通讯对象.
                    this.internalLogger.End(task.PostValue);                               //// 记录日志

                    ////检测到物理通讯对象发送失败.
                    task.ErrorCode = controllor.LastErrorCode;

                    if (controllor.LastErrorCode != LisErrorCode.Success)
                    {
                        LisRecorder.RecordInfo(this.internalLogger, "DoSendObject send failed file is{0} errorcode is {1}", finalFileName, controllor.LastErrorCode);
                    }

                    break;
            }
        }

        /// <summary>
        /// 报告当前任务进度.
        /// </summary>
        private void ReportTaskProgress()
        {
            try
            {
                // DoingTask is null outside a send, and then nothing is reported.
                LisSendTask task = this.context.DoingTask;
                if (task == null)
                {
                    return;
                }

                EventHandler<ProgressChangedEventArgs> temp = this.ProgressChanged;
                if (temp != null)
                {
                    // The posted object is passed as UserState so that subscribers can tell which
                    // result the progress refers to.
                    temp(this, new ProgressChangedEventArgs(task.ProgressPercentage, task.PostValue));
                }
            }
            catch (Exception x)
            {
                LisRecorder.RecordInfo(this.internalLogger, x);
                if (ExceptionHelper.IsCritialException(x))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 触发任务完成事件.
        /// </summary>
        /// <param name="task">完成任务.</param>
        private void ReportTaskFinished(LisSendTask task)
        {
            LisWorkFinishEventArgs completedEvent = null;

            // Evt tasks report with false and Cmd tasks with true. Tasks of any other type finish
            // without an event.
            if (task.MsgType == LisMsgType.Evt)
            {
                completedEvent = new LisWorkFinishEventArgs(false, task.PostValue, task.ErrorCode, task.Result, task.ErrorDetail);
            }
            else if (task.MsgType == LisMsgType.Cmd)
            {
                completedEvent = new LisWorkFinishEventArgs(true, task.PostValue, task.ErrorCode, task.Result, task.ErrorDetail);
            }
            else
            {
                return;
            }

            this.OnWorkFinished(completedEvent);
        }

        /// <summary>
        /// 创建共享目录
        /// </summary>        
        /// <param name="unconditionalSetShare">是否强制分享目录</param>
        /// <returns>成功返回true,否则返回false</returns>
        private bool CreateSharedDir(bool unconditionalSetShare)
        {
            // Both configured directories are required. If either is empty, nothing is created or
            // shared and false is returned.
            if (string.IsNullOrEmpty(this.Environment.ResultDirectory) || string.IsNullOrEmpty(this.Environment.WorksheetDirectory))
            {
                LisRecorder.RecordInfo(this.internalLogger, "CreateSharedDir  ResultDirectory is{0},WorksheetDirectory is{1}", this.Environment.ResultDirectory, this.Environment.WorksheetDirectory);
                return false;
            }

            bool shareret = false, share2Ret = false, createFile = false, createWSFile = false;
            bool result = true;

            try
            {
                // These are mapped paths: a UNC setting resolves to the internal folder under the
                // communication directory.
                string resDir = GetResultFinalDir(this.Environment.LisCommunicationDir, this.Environment.ResultDirectory);
                string workSerDir = GetWorksheetFinalDir(this.Environment.LisCommunicationDir, this.Environment.WorksheetDirectory);

                ////检测目录是否存在,为空或者不存在,则创建目录
                if (!string.IsNullOrEmpty(resDir) && !Directory.Exists(resDir))
                {
                    createFile = FileSystemOperator.CreateDir(resDir, true);
                    if (!createFile)
                    {
                        result = false;
                        LisRecorder.RecordInfo(this.internalLogger, "CreateSharedDir:CreateDir {0} failed.", resDir);
                    }
                }

                // A share is applied only to a folder just created or when sharing is forced, and
                // only when the configured path is not UNC. When the loop calls with false and the
                // folder already exists, net.exe is not run.
                if (createFile || unconditionalSetShare)
                {   ////如果路径是桌面,强制分享目录,或者配置信息非远程目录
                    if (!IsRemoteDir(this.Environment.ResultDirectory))
                    {
                        shareret = this.SetSharedDirProperty(resDir);
                        if (!shareret)
                        {
                            result = false;
                            LisRecorder.RecordInfo(this.internalLogger, "CreateShareDir:SetSharedDirProperty {0} failed.", resDir);
                        }
                    }
                }

                // The worksheet directory is handled on its own, so a failure on the result side
                // does not skip it. The overall result is false if any step failed.
                if (!string.IsNullOrEmpty(workSerDir) && !Directory.Exists(workSerDir))
                {
                    createWSFile = FileSystemOperator.CreateDir(workSerDir, true);
                    if (!createWSFile)
                    {
                        result = false;
                        LisRecorder.RecordInfo(this.internalLogger, "CreateSharedDir:CreateDir {0} failed.", workSerDir);
                    }
                }

                if (createWSFile || unconditionalSetShare)
                {   ////如果路径是桌面,强制分享目录
                    if (!IsRemoteDir(this.Environment.WorksheetDirectory))
                    {
                        share2Ret = this.SetSharedDirProperty(workSerDir);
                        if (!share2Ret)
                        {
                            result = false;
                            LisRecorder.RecordInfo(this.internalLogger, "CreateShareDir:SetSharedDirProperty {0} failed.", workSerDir);
                        }
                    }
                }

                return result;
            }
            catch (Exception x)
            {
                // Non-critical failures are logged and reported as false, so the worker loop keeps
                // running.
                LisRecorder.RecordInfo(this.internalLogger, x);
                if (ExceptionHelper.IsCritialException(x))
                {
                    throw;
                }

                return false;
            }
        }

        /// <summary>
        /// 设置共享目录
        /// </summary>
        /// <param name="dirPath">共享目录完整路径</param>
        /// <returns>操作成功返回true,否则返回false</returns>
        private bool SetSharedDirProperty(string dirPath)
        {
            // Empty or missing paths are rejected before any process is started.
            if (string.IsNullOrEmpty(dirPath))
            {
                LisRecorder.RecordInfo(this.internalLogger, "SetSharedDir input invalid dirPath is{0}", dirPath);
                return false;
            }

            if (!Directory.Exists(dirPath))
            {
                return false;
            }

            bool retCode = false;
            try
            {
                // This runs net.exe hidden with share "name"="path" /grant:everyone,full. For
                // example, C:\Lis\Result becomes share Result="C:\Lis\Result".
                Process actProcess = new Process();
                actProcess.StartInfo.FileName = NetProcessName;                  ////设置要启动的应用程序.
                actProcess.StartInfo.UseShellExecute = false;                    ////是否使用操作系统shell启动.
                actProcess.StartInfo.RedirectStandardInput = true;               ////接受来自调用程序的输入信息.
                actProcess.StartInfo.RedirectStandardOutput = true;              ////由调用程序获取输出信息.         
                actProcess.StartInfo.RedirectStandardError = true;               ////重定向标准错误输出.
                actProcess.StartInfo.CreateNoWindow = true;                      ////不显示程序窗口.

                string dirName = Path.GetFileName(dirPath);                      ////创建语句,共享目录为"分享名"="真实全路径",授予每个用户完全控制权限.
                string execCmd = string.Format("share \"{0}\"=\"{1}\"  /grant:everyone,full", dirName, dirPath);
                actProcess.StartInfo.Arguments = execCmd;                        ////将要传递到进程的一组命令行参数.

                actProcess.Start();                                              ////启动进程.
                // There is no timeout, so the calling thread waits for net.exe to exit. When the
                // Environment setter calls this, that thread still holds Syncobject.
                actProcess.WaitForExit();                                        ////等待操作结束.

                actProcess.Close();                                              ////关闭,释放资源.

                // true means net.exe was started and ran to exit. Its exit code and output are not
                // read.
                retCode = true;
                return true;
            }
            catch (InvalidOperationException x)
            {
                LisRecorder.RecordInfo(this.internalLogger, x);
                return false;
            }
            catch (SystemException x)
            {
                LisRecorder.RecordInfo(this.internalLogger, x);
                return false;
            }
            finally
            {
                // retCode stays false on every exception path, so the log shows whether the share
                // command ran.
                LisRecorder.RecordInfo(this.internalLogger, "SetSharedDir ret is {0} dirPath is {1}", retCode, dirPath);
            }
        }

        /// <summary>
        /// 处理工作单文件
        /// </summary>
        /// <param name="lisFileOrder">Lis文件工作单</param>
        private void HandleWorksheetOrder(LisFileOrder lisFileOrder)
        {
            // The steps run in order: register new files, take the current batch, parse it, raise
            // OrderArrived, then delete handled files. An empty batch skips the rest.
            this.CreateWorksheetOrder(lisFileOrder);

            List<FileOrderInfo> currentOrder = lisFileOrder.PrepareCurrentOrder();
            if (currentOrder.Count <= 0)
            {
                return;
            }

            this.PraseWorksheetOrder(currentOrder);
            this.NotifyWorksheetOrder(currentOrder);
            this.DeleteHandledWorksheetOrder(lisFileOrder, currentOrder);
        }

        /// <summary>
        /// 删除已经被处理的工作单
        /// </summary>
        /// <param name="lisFileOrder">Lis文件工作单</param>
        /// <param name="currentOrder">当前工作走文件</param>
        private void DeleteHandledWorksheetOrder(LisFileOrder lisFileOrder, List<FileOrderInfo> currentOrder)
        {
            List<FileOrderInfo> removedWrongOrder = new List<FileOrderInfo>();

            // An entry leaves the tracker only when its file is already gone or is deleted now. If
            // deletion fails, it stays Handled and is tried again on the next pass.
            foreach (var order in currentOrder)//// 只有将工作单成功删除或已被删除后才从内存列表清除
            {
                if (order.State == OrderFileState.Handled)
                {
                    if (!File.Exists(order.Path))
                    {
                        removedWrongOrder.Add(order);
                    }
                    else if (FileSystemOperator.DeleteFile(order.Path))
                    {
                        LisRecorder.RecordInfo(this.internalLogger, "DeleteHandledWorksheetOrder file is{0}", order.Path);
                        removedWrongOrder.Add(order);
                    }
                }
            }

            ////移除消息项
            removedWrongOrder.ForEach(n => lisFileOrder.RemoveCurrentFileOrder(n));
        }

        /// <summary>
        /// 通知工作单
        /// </summary>
        /// <param name="currentOrder">当前工作单</param>
        private void NotifyWorksheetOrder(List<FileOrderInfo> currentOrder)
        {
            foreach (var item in currentOrder)
            {
                // Only parsed orders are announced. With no subscriber, or when no handler sets
                // Handled, the item stays Parsed and is not deleted.
                if (item.State == OrderFileState.Parsed)
                {
                    OrderArrivedEventArgs arg = new OrderArrivedEventArgs(item.Data, item.CreateTime, item.Path);

                    if (this.OrderArrived != null)
                    {
                        DelegateHelper.RaiseEvent<OrderArrivedEventArgs>(this.OrderArrived, this, arg);
                        if (arg.Handled)
                        {
                            item.State = OrderFileState.Handled;       ////如果工作单已经被处理,则将工作单状态置为已处理
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 解析工作单
        /// </summary>
        /// <param name="currentOrder">当前工作单</param>
        private void PraseWorksheetOrder(List<FileOrderInfo> currentOrder)
        {
            // One controller serves the whole parse pass. It is not stored in the context, so
            // OnClose does not cancel it.
            IProtocolController controller = ProtocolController.New(this.Environment, this.stream);
            foreach (var item in currentOrder)
            {
                // Only items in the Parsing state are read. A successful read that converts to a
                // non-null object becomes Parsed, while a null object or a FileReadError leaves
                // the item in Parsing for the next pass. Other read errors leave the state as it
                // was.
                if (item.State == OrderFileState.Parsing)
                {
                    LisMessage msg = controller.Read(item.Path);
                    if (controller.LastErrorCode == LisErrorCode.Success)
                    {
                        item.Data = this.Environment.Convertor.ToObject(msg, null);
                        item.State = item.Data != null ? OrderFileState.Parsed : OrderFileState.Parsing;
                        continue;
                    }

                    if (controller.LastErrorCode == LisErrorCode.FileReadError) ////表示旧文件,则标记文件正在解析
                    {
                        item.State = OrderFileState.Parsing;
                    }
                }
            }
        }

        /// <summary>
        /// 创建工作单
        /// </summary>
        /// <param name="lisFileOrder">lis文件消息</param>
        private void CreateWorksheetOrder(LisFileOrder lisFileOrder)
        {
            // files stays empty unless the directory is listed, and it is listed only when
            // FileOrderSize is zero or less. While that size is above zero, no new order files are
            // picked up on this pass.
            string[] files = new string[0];

            string workSerDir = GetWorksheetFinalDir(this.Environment.LisCommunicationDir, this.Environment.WorksheetDirectory);

            try
            {
                if (string.IsNullOrEmpty(workSerDir))
                {
                    return;
                }

                if (lisFileOrder.FileOrderSize <= 0)
                {
                    files = Directory.GetFiles(workSerDir); ////启动阶段更新文件列表
                }

                lock (this.Syncobject)
                {
                    foreach (var file in files)
                    {
                        // Paths already tracked are skipped, so a file is registered only once,
                        // whatever its state.
                        FileOrderInfo info = lisFileOrder.FindPath(file);
                        if (info != null)
                        {
                            continue;
                        }

                        // The file's creation time is the default. It is replaced by the time
                        // parsed from the name when the name is valid.
                        FileOrderInfo newItem = new FileOrderInfo(file, System.IO.File.GetCreationTime(file));
                        System.DateTime orderCreateTime;
                        if (!IsWorksheetOrderFileValid(Path.GetFileName(file), out orderCreateTime))
                        {
                            // Badly named files are tracked in the Error state, so later scans
                            // find them through FindPath and do not log them again.
                            newItem.State = OrderFileState.Error;
                            lisFileOrder.AddFileOrder(newItem);
                            LisRecorder.RecordInfo(this.internalLogger, "CreateWorksheetOrder Failed FileTime error FileOrder is {0}", file);
                            continue;
                        }

                        newItem.CreateTime = orderCreateTime;
                        lisFileOrder.AddFileOrder(newItem);
                        LisRecorder.RecordInfo(this.internalLogger, "CreateWorksheetOrder FileOrder is {0}", file);
                    }
                }
            }
            catch (UnauthorizedAccessException ux)
            {
                // Any listing or file-time failure is logged and ends this scan, and the rest of
                // the pass continues.
                LisRecorder.RecordInfo(this.internalLogger, ux);
            }
            catch (ArgumentException ax)
            {
                LisRecorder.RecordInfo(this.internalLogger, ax);
            }
            catch (PathTooLongException px)
            {
                LisRecorder.RecordInfo(this.internalLogger, px);
            }
            catch (DirectoryNotFoundException dx)
            {
                LisRecorder.RecordInfo(this.internalLogger, dx);
            }
            catch (IOException ix)
            {
                LisRecorder.RecordInfo(this.internalLogger, ix);
            }
            catch (NotSupportedException nx)
            {
                LisRecorder.RecordInfo(this.internalLogger, nx);
            }
        }

        /// <summary>
        /// 检测工作单文件是否合法
        /// </summary>
        /// <param name="fileName">工作文件名</param>
        /// <param name="dateTime">工作单文件的日期/时间</param>
        /// <returns>若合法,返回true;否则返回false</returns>
        private bool IsWorksheetOrderFileValid(string fileName, out System.DateTime dateTime)
        {
            // On failure the out value is left as the current time.
            dateTime = DateTime.Now;

            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            bool ret = false;
            string finalFileName = string.Empty;
            try
            {
                int pos = fileName.IndexOf("_");                            ////前面小于0为主机取消工作单或隔一段时间重发  大于0为当前工作单
                if (-1 != pos)
                {
                    // The part before the first underscore must be exactly 14 digits in the order
                    // year, month, day, hour, minute, second. A name with no underscore, such as
                    // order.txt, fails.
                    finalFileName = fileName.Substring(0, pos);
                    DateTimeStyles dateTimeStyle = DateTimeStyles.None;
                    // The format is parsed exactly with the current culture, so extra or missing
                    // digits, or an invalid month or day, make the name invalid.
                    ret = DateTime.TryParseExact(finalFileName, "yyyyMMddHHmmss", DateTimeFormatInfo.CurrentInfo, dateTimeStyle, out dateTime);
                }

                return ret;
            }
            catch (Exception x)
            {
                LisRecorder.RecordInfo(this.internalLogger, x);
                return false;
            }
            finally
            {
                // Every rejected name is logged here, including ones rejected by an exception.
                if (!ret)
                {
                    LisRecorder.RecordInfo(this.internalLogger, "IsWorksheetOrderFileValid fileName is {0}", fileName);
                }
            }
        }

        /// <summary>
        /// 获取具体文件路径
        /// </summary>
        /// <param name="fileSummary">文件概述部分</param>
        /// <returns>文件路径(失败返回空字符串)</returns>
        private string GetFullFilePath(string fileSummary)
        {
            // The name is built from 4+2+2+2+2+2+3 digits (17 in all) of the current time, plus
            // the summary, plus ".dat".
            bool bExists = true;
            string resultFile = string.Empty;

            try
            {
                string netFilePath = GetResultFinalDir(this.Environment.LisCommunicationDir, this.Environment.ResultDirectory);
                // The directory is listed once, and candidate names are compared against this
                // snapshot with a case-sensitive string comparison.
                string[] files = Directory.GetFiles(netFilePath);                               ////获取已有文件

                DateTime now = DateTime.Now;
                do                                                                              ////确保即使再高速系统下也不生成相同的文件.
                {
                    bExists = false;
                    resultFile = Path.Combine(netFilePath, string.Format(CultureInfo.InvariantCulture, "{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}{6:D3}", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond) + fileSummary + ".dat");

                    foreach (string file in files)
                    {
                        if (resultFile.Equals(file))
                        {
                            bExists = true;
                            break;
                        }
                    }

                    // On a clash the time moves forward by 1 ms and the name is rebuilt. For
                    // example, if T+summary.dat already exists, the next try is (T+1
                    // ms)+summary.dat.
                    now = now.AddMilliseconds(1);
                }
                while (bExists);

                return resultFile;
            }
            catch (IOException ix)
            {
                LisRecorder.RecordInfo(this.internalLogger, ix);
                // If listing the directory throws, resultFile is still empty and that empty string
                // is returned.
                return resultFile;
            }
            catch (UnauthorizedAccessException x)
            {
                LisRecorder.RecordInfo(this.internalLogger, x);
                return resultFile;
            }
            catch (ArgumentException x)
            {
                LisRecorder.RecordInfo(this.internalLogger, x);
                return resultFile;
            }
            catch (InvalidProgramException x)
            {
                LisRecorder.RecordInfo(this.internalLogger, x);
                return resultFile;
            }
            finally
            {
                LisRecorder.RecordInfo(this.internalLogger, "GetFullFilePath filePath is {0}", resultFile);
            }
        }

        /// <summary>
        /// 目录是否可访问
        /// </summary>
        /// <param name="dir">目录</param>
        /// <returns>是返回true,否则返回false</returns>
        private bool IsDirectoryAccessable(string dir)
        {
            // Only existence is tested, not permissions. An empty path counts as not accessible.
            if (string.IsNullOrEmpty(dir))
            {
                return false;
            }

            if (!Directory.Exists(dir))
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
