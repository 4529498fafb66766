/*
 * Sends results and queries to a LIS from a single background worker. PostResult and PostQuery
 * start the worker if needed and enqueue a task. The worker takes tasks one at a time: it obtains
 * a stream and protocol controller, converts and sends the object, and for queries waits for a
 * matching response. Between tasks it probes the stream manager and raises ConnectionStateChanged
 * when the latest stream changes, and each task it handles ends with WorkFinished. Environment
 * must be set before a task can succeed, because setting it creates the stream manager. OnClose
 * cancels the worker, waits for it to exit, then disposes the shared resources.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Threading;

namespace Quavito.Hematology.LisServicePlatform
{
       public class LisClientProxy : LisProxy,
       ILisClientProxy
    
       {
              /// <summary>
              /// Manual-reset event that is signaled while no worker is running. It starts
              /// signaled, ThreadEntry resets it on entry and sets it on exit, so StartWorkThread
              /// can test it and OnClose can wait on it.
              /// </summary>
              private EventWaitHandle exitEvent;
              private BackgroundWorker work;
              /// <summary>
              /// Pending tasks, added from caller threads and taken off by the worker.
              /// </summary>
              private BlockQueue<LisSendTask> taskqueue;
              /// <summary>
              /// State shared between caller threads and the worker: the current environment, the
              /// controller, the sending flag, the task in progress and the last seen stream.
              /// </summary>
              private LisClientProxyContext context;
              /// <summary>
              /// Null until Environment is first set; after that the same instance is kept and only
              /// its environment is replaced.
              /// </summary>
              private LisStreamManager streammanager;
       
              /// <summary>
              /// Backing delegates for the explicit events below; the raisers copy them to a local
              /// before invoking.
              /// </summary>
              private EventHandler<LisWorkFinishEventArgs> workFinished;
              private EventHandler<ProgressChangedEventArgs> progressChanged;
              private EventHandler<OrderArrivedEventArgs> orderArrived;
              private EventHandler<LisProxyConnectionStateChangedEventArgs> connectionChanged;
       
              /// <summary>
              /// The exit event starts signaled so that OnClose does not block when no worker was
              /// ever started. Cancellation support lets OnClose stop the worker loops through
              /// CancellationPending.
              /// </summary>
              public LisClientProxy(ILisLogger srcLogger)
                     : base(srcLogger)
              {
                     this.context = new LisClientProxyContext();
                     this.taskqueue = new BlockQueue<LisSendTask>();
                     this.exitEvent = new EventWaitHandle(true, EventResetMode.ManualReset);
       
                     this.work = new BackgroundWorker();
                     this.work.WorkerSupportsCancellation = true;
                     this.work.DoWork += ThreadEntry;
              }
       
              public event EventHandler<LisWorkFinishEventArgs> WorkFinished
              {
                     add { this.workFinished += value; }
                     remove { this.workFinished -= value; }
              }
              public event EventHandler<ProgressChangedEventArgs> ProgressChanged
              {
                     add { this.progressChanged += value; }
                     remove { this.progressChanged -= value; }
              }
              public event EventHandler<OrderArrivedEventArgs> OrderArrived
              {
                     add { this.orderArrived += value; }
                     remove { this.orderArrived -= value; }
              }
              public event EventHandler<LisProxyConnectionStateChangedEventArgs> ConnectionStateChanged
              {
                     add { connectionChanged += value; }
                     remove { connectionChanged -= value; }
              }
              /// <summary>
              /// Counts queued tasks plus the one being sent, e.g. two queued while one is sending
              /// gives 3. A task that has been dequeued but is still waiting for a stream is not
              /// counted, because IsSending is set only once a controller exists.
              /// </summary>
              public int TaskCount
              {
                     get
                     {
                            lock (this.Syncobject)
                            {
                                   var result = this.taskqueue.Count;
                                   if (this.context.IsSending)
                                          result++;
       
                                   return result;
                            }
                     }
              }
              public LisEnvironment Environment
              {
                     get
                     {
                            lock (this.Syncobject)
                            {
                                   return this.context.Environment;
                            }
                     }
                     // A null value throws, and the call is ignored on a disposed proxy or when
                     // the value equals the current one by ==. The stored environment is the
                     // result of Clone() rather than the caller's instance. The first call creates
                     // the stream manager, and later calls hand it the new environment.
                     set
                     {
                            if (null == value)
                                   throw new ArgumentNullException("value");
       
                            LisEnvironment newvalue = null;
       
                            lock (this.Syncobject)
                            {
                                   if (this.IsDisposed || this.context.Environment == value)
                                          return;
       
                                   newvalue = (LisEnvironment)value.Clone();
       
                                   if (null == this.streammanager)
                                          this.streammanager = new LisStreamManager(this.internalLogger, newvalue);
                                   else
                                          this.streammanager.Environment = newvalue;
       
                                   this.context.Environment = newvalue;
                                   // The old controller was built for the previous environment;
                                   // GetController builds a new one for each task.
                                   this.context.Controller = null;
       
                                   if (null != newvalue && null != newvalue.Convertor)
                                   {
                                          // A convertor that has no logger gets this proxy's
                                          // logger, and an existing logger is kept.
                                          if ((null == newvalue.Convertor.Logger))
                                                 newvalue.Convertor.Logger = this.internalLogger;
                                   }
                            }
                     }
              }
              /// <summary>
              /// Reads without the lock, from a local copy of the manager. It walks manager,
              /// builder and current stream and returns None if any link is null.
              /// </summary>
              public override LisStreamState LisState
              {
                     get
                     {
                            LisStreamManager streamManager = this.streammanager;
                            IStreamBuilder builder = null == streamManager ? null : streamManager.InternalBuilder;
                            IControllableLisStream currentstream = null == builder ? null : builder.CurStreamInternal;
       
                            return null == currentstream ? LisStreamState.None : currentstream.State;
                     }
              }
       
              public bool StartActiveWork()
              {
                     return this.StartWorkThread();
              }
              /// <summary>
              /// Posts an object as an Evt task, which is sent without waiting for a reply. Returns
              /// false and enqueues nothing when the worker cannot be started. True means only that
              /// the task was queued; the outcome arrives later through WorkFinished.
              /// </summary>
              public bool PostResult(object result)
              {
                     if (null == result)
                            throw new ArgumentNullException("result");
       
                     if (!this.StartWorkThread())
                            return false;
       
                     this.taskqueue.Enqueue(new LisSendTask(LisMsgType.Evt, result));
                     return true;
              }
              /// <summary>
              /// Like PostResult but as a Cmd task. After a successful send it waits for a
              /// response, which becomes the result data of WorkFinished.
              /// </summary>
              public bool PostQuery(object query)
              {
                     if (null == query)
                            throw new ArgumentNullException("query");
       
                     if (!this.StartWorkThread())
                            return false;
       
                     this.taskqueue.Enqueue(new LisSendTask(LisMsgType.Cmd, query));
                     return true;
              }
       
              /// <summary>
              /// Handler exceptions are logged and swallowed so the calling loop carries on. Those
              /// that ExceptionHelper classes as critical are rethrown.
              /// </summary>
              protected virtual void OnWorkFinished(LisWorkFinishEventArgs e)
              {
                     try
                     {
                            var handler = this.workFinished;
                            if (null != handler) handler(this, e);
                     }
                     catch (Exception exception)
                     {
                            LisRecorder.RecordInfo(this.internalLogger, exception);
                            if (Quavito.Hematology.Utility.ExceptionHelper.IsCritialException(exception))
                                   throw;
                     }
              }
              /// <summary>
              /// Order matters: the worker is asked to cancel, the queue is flushed, and a send in
              /// progress is cancelled through its controller, so that the wait on the exit event
              /// returns once ThreadEntry finishes. Only then are the queue, stream manager, worker
              /// and event disposed; disposing them earlier would take them away from a running
              /// worker.
              /// </summary>
              protected override void OnClose()
              {
                     this.work.CancelAsync();
                     this.taskqueue.Flush();
       
                     var controller = this.context.Controller;
                     if (this.context.IsSending && null != controller)
                            controller.Cancel();
       
                     // Returns at once if no worker ever ran, since the event starts signaled.
                     this.exitEvent.WaitOne();
       
                     this.taskqueue.Dispose();
                     if (null != this.streammanager)
                            this.streammanager.Dispose();
                     this.work.Dispose();
                     this.exitEvent.Dispose();
              }
       
              #region 线程
              /// <summary>
              /// Starts the worker if it is not busy, then checks up to six times (i = 0, 500, ...,
              /// 2500) with 500 ms sleeps, about 3 s in all, whether ThreadEntry has reset the exit
              /// event. Returns false if the proxy is disposed or the worker has not reached that
              /// point in that time.
              /// </summary>
              private bool StartWorkThread()
              {
                     lock (this.Syncobject)
                     {
                            if (this.IsDisposed)
                                   return false;
       
                            if (!this.work.IsBusy)
                                   this.work.RunWorkerAsync();
                     }
       
                     for (int i = 0; i < 500 * 6; i += 500)
                     {
                            // A non-signaled event means ThreadEntry has started and has not yet
                            // left.
                            if (!this.exitEvent.WaitOne(0))
                                   return true;
       
                            // Once disposed, the remaining checks run without sleeping.
                            if (!this.IsDisposed)
                                   System.Threading.Thread.Sleep(500);
                     }
                     return false;
              }
              /// <summary>
              /// Worker body: it marks itself running, processes tasks until cancellation, and on
              /// any exit aborts leftover tasks before signaling the exit event.
              /// </summary>
              private void ThreadEntry(object sender, DoWorkEventArgs e)
              {
                     try
                     {
                            LisRecorder.RecordInfo(this.internalLogger, "LisClientProxy.ThreadEntry:entry");
       
                            lock (this.Syncobject)
                            {
                                   // After disposal the reset is skipped, so the event stays
                                   // signaled and StartWorkThread does not report a closing proxy
                                   // as running.
                                   if (!this.IsDisposed)
                                          this.exitEvent.Reset();
                            }
       
                            this.OnHandleTasks();
                     }
                     finally
                     {
                            // Leftover tasks are reported before the event is set, because OnClose
                            // disposes the queue as soon as the event is signaled.
                            this.ClearTaskQueue();
                            this.exitEvent.Set();
       
                            this.OnLisProxyExitWork();
                            LisRecorder.RecordInfo(this.internalLogger, "LisClientProxy.ThreadEntry:leave");
                     }
              }
              /// <summary>
              /// Drains the queue without waiting and reports each remaining task as finished, with
              /// UserAborted and progress 100, so tasks still queued when the worker exits get a
              /// WorkFinished. Flush is called before each dequeue attempt, and the loop ends on
              /// the first failed zero-timeout dequeue.
              /// </summary>
              private void ClearTaskQueue()
              {
                     for (LisSendTask task = null; true; )
                     {
                            this.taskqueue.Flush();
       
                            if (!this.taskqueue.Dequeue(out task, 0))
                                   break;
       
                            task.ProgressPercentage = 100;
                            task.ErrorCode = LisErrorCode.UserAborted;
                            this.ReportTaskFinished(task);
                     }
              }
              /// <summary>
              /// Main loop. Each round first applies any pending break signal, then waits a bounded
              /// time for a task. When none arrives the round becomes a connection probe: a stream
              /// is created, recorded as the latest stream and released again, so
              /// ConnectionStateChanged can fire while idle.
              /// </summary>
              private void OnHandleTasks()
              {
                     while (!this.work.CancellationPending)
                     {
                            this.DetechAndBreak();
       
                            LisSendTask task = null;
       
                            if (!this.taskqueue.Dequeue(out task, 2000))
                            {
                                   LisStreamManager streamManager = this.streammanager;
                                   ILisStream stream = null == streamManager ? null : streamManager.CreateStream(200);
       
                                   this.CheckAndUpdateLastestStream(false, stream); //更新连接状态
                                   if (null != stream)
                                          streamManager.ReleaseStream(stream);
       
                                   continue;
                            }
       
                            try
                            {
                                   // DoingTask must be set before the first progress report and
                                   // cleared only after the finish report, because
                                   // ReportTaskProgress reads it from the context.
                                   this.context.DoingTask = task;
                                   this.ReportTaskProgress();
                                   this.internalLogger.Begin(task.PostValue);
                                   this.DoTask(task);
                                   this.internalLogger.End(task.PostValue);
                            }
                            catch (Exception exception)
                            {
                                   // Anything that escapes DoTask marks the task Unknown with the
                                   // exception message; the finally block still reports the task
                                   // as finished.
                                   LisRecorder.RecordInfo(this.internalLogger, exception);
       
                                   if (null != task)
                                   {
                                          task.ErrorCode = LisErrorCode.Unknown;
                                          task.ErrorDetail = exception.Message;
                                   }
                            }
                            finally
                            {
                                   this.ReportTaskProgress();
                                   this.ReportTaskFinished(task);
                                   this.context.DoingTask = null;
                            }
                     }
              }
              #endregion
       
              /// <summary>
              /// When DetectingAndResetBreakSignal returns true, breaks the stream manager and
              /// records the connection as lost, with causedByBreakSignal true. A signal that comes
              /// before any manager exists is consumed without effect. The log line is written only
              /// when a signal was seen.
              /// </summary>
              private void DetechAndBreak()
              {
                     bool hasBreakBit = false;
                     LisStreamManager manager = null;
       
                     try
                     {
                            hasBreakBit = this.DetectingAndResetBreakSignal();
                            if (!hasBreakBit)
                                   return;
       
                            manager = this.streammanager;
                            if (null == manager)
                                   return;
       
                            manager.Break();
                            this.CheckAndUpdateLastestStream(true, null); //更新连接状态
                     }
                     finally
                     {
                            LisRecorder.RecordInfoIf(hasBreakBit, this.internalLogger, "LisClientProxy.DetectAndBreak:finished, manager is {0}.", manager);
                     }
              }
              /// <summary>
              /// Compares by reference and raises an event only when the stream differs from the
              /// last recorded one. That covers null to stream, stream to null, and one stream
              /// instance to another; in the last case both flags in the event are true.
              /// </summary>
              private void CheckAndUpdateLastestStream(bool causedByBreakSignal, ILisStream stream)
              {
                     ILisStream oldStream = this.context.LastestStream;
       
                     //前后状态一样，则直接退出
                     if (stream == oldStream)
                            return;
       
                     this.context.LastestStream = stream;
       
                     //进入到这里说明已经连接和断开联接状态发生了变更
       
                     //前后状态有发生改变
                     this.RaiseConnectionStateChanged(causedByBreakSignal, oldStream, stream);
              }
              /// <summary>
              /// Handlers get only whether the old and new streams were non-null, not the streams
              /// themselves.
              /// </summary>
              private void RaiseConnectionStateChanged(bool causedByBreakSignal, ILisStream streamOld, ILisStream stream)
              {
                     bool streamOldValid = null != streamOld;
                     bool streamValid = null != stream;
       
                     Quavito.Hematology.Utility.DelegateHelper.RaiseEvent(this.connectionChanged, this,
                            new LisProxyConnectionStateChangedEventArgs(causedByBreakSignal, streamOldValid, streamValid));
              }
              #region 发送中
              /// <summary>
              /// Runs one task: it obtains a controller, sends, and for a successfully sent Cmd
              /// waits for the response. Errors go into task.ErrorCode and ErrorDetail instead of
              /// propagating. Once a controller exists, the finally block clears the sending state
              /// and releases its stream.
              /// </summary>
              private void DoTask(LisSendTask task)
              {
                     LisEnvironment envir = null;
                     IProtocolController controller = this.GetController(task, out envir);
                     // GetController has already set the task's error code.
                     if (null == controller)
                     {
                            task.ProgressPercentage = 100;
                            return;
                     }
       
                     try
                     {
                            this.DoSendObject(envir, task, controller);
       
                            // Evt tasks and failed sends finish here with progress 100; only a
                            // query that was sent successfully goes on to wait.
                            if (task.ErrorCode == LisErrorCode.Success && task.MsgType == LisMsgType.Cmd)
                            {
                                   LisRecorder.RecordInfo(this.internalLogger, "send 'query' is true, begin wait response .");
       
                                   this.DoWaitQuery(envir, task, controller);
                            }
                            else
                            {
								   task.ProgressPercentage = 100;
								   LisRecorder.RecordInfo(this.internalLogger, "send is {0}, error code is {1} .", task.ErrorCode == LisErrorCode.Success, task.ErrorCode);
                            }
                     }
                     catch (LisOptException exception)
                     {
                            LisRecorder.RecordInfo(this.internalLogger, exception);
       
                            task.ErrorCode = exception.ErrorCode;
                            task.ErrorDetail = exception.ErrorDetail;
                     }
                     catch (Exception exception)
                     {
                            LisRecorder.RecordInfo(this.internalLogger, exception);
       
                            task.ErrorCode = LisErrorCode.Unknown;
                            task.ErrorDetail = exception.Message;
                     }
                     finally
                     {
                            lock (this.Syncobject)
                            {
                                   // Done under the lock because TaskCount reads IsSending from
                                   // other threads.
                                   this.context.IsSending = false;
                                   this.context.Controller = null;
                            }
       
                            //发送完成后，断开连接
                            LisStreamManager streamManager = this.streammanager;
                            // controller is non-null here, since the null case returned before the
                            // try.
                            if (null != streamManager)
                                   streamManager.ReleaseStream(controller.Stream);
                     }

              }
              /// <summary>
              /// Returns a new controller on a fresh stream. It retries CreateStream until it
              /// yields a stream, the manager is disposed (StreamDisposed), the wait passes the
              /// limit (CreateStream) or cancellation is requested (UserAborted). Only the
              /// invalid-environment and disposed cases also set LastErrorCode. Each attempt
              /// updates the recorded latest stream.
              /// </summary>
              private IProtocolController GetController(LisSendTask task, out LisEnvironment envir)
              {
                     envir = this.context.Environment;
                     LisStreamManager manager = this.streammanager;
       
                     if (null == envir || null == manager)
                     {
                            this.LastErrorCode = LisErrorCode.LisEnvironmentInvalid;
                            task.ErrorCode = this.LastErrorCode;
                            return null;
                     }
       
                     // The limit is the environment timeout but never below 500, e.g. a Timeout of
                     // 0 gives 500 and a Timeout of 3000 stays 3000, compared against elapsed
                     // TickCount milliseconds.
                     int maxWaitTime = Math.Max(envir.Timeout,500);
       
                     int tickStart = System.Environment.TickCount;
                     while (!this.work.CancellationPending)
                     {
                            if (null == manager || manager.IsDisposed)
                            {
                                   this.LastErrorCode = LisErrorCode.StreamDisposed;
                                   task.ErrorCode = this.LastErrorCode;
                                   return null;
                            }
       
                            //创建数据流
                            ILisStream stream = manager.CreateStream(200);
                            this.CheckAndUpdateLastestStream(false, stream); //更新连接状态
       
                            if (null != stream && null != envir)
                            {
                                   // IsSending and Controller let OnClose cancel this send and let
                                   // TaskCount count it.
                                   this.context.IsSending = true;
                                   this.context.Controller = ProtocolController.New(envir, stream);
                                   return this.context.Controller;
                            }
       
                            if (this.work.CancellationPending)
                                   break;
       
       
                            //等待时间超时
                            if (System.Environment.TickCount - tickStart >= maxWaitTime)
                            {
                                   task.ErrorCode = LisErrorCode.CreateStream;
                                   return null;
                            }
                     }
       
                     task.ErrorCode = LisErrorCode.UserAborted;
                     return null;
              }
              /// <summary>
              /// Builds and sends one message. Its id comes from LisMessage.Increment and is stored
              /// on the task so DoWaitQuery can match an Ack to it. A conversion failure
              /// (ObjectToMessage) or a cancellation stops before sending, with progress 100.
              /// Otherwise the task takes the controller's LastErrorCode after Send.
              /// </summary>
              private void DoSendObject(LisEnvironment envir, LisSendTask task, IProtocolController controllor)
              {
                     LisMessage msg = controllor.CreateEmptyMsg();
       
                     //设置消息类型
                     msg.MsgType = task.MsgType;
                     msg.Protocol = envir.Protocol;
                     msg.MsgId = LisMessage.Increment;
                     msg.Encoder = envir.Encoder;
                     task.MsgId = msg.MsgId;
       
                     if (!envir.Convertor.ToMessage(task.PostValue, msg))
                     {
                            task.ProgressPercentage = 100;
                            task.ErrorCode = LisErrorCode.ObjectToMessage;
                            return;
                     }
       
                     if (this.work.CancellationPending)
                     {
                            task.ProgressPercentage = 100;
                            task.ErrorCode = LisErrorCode.UserAborted;
                            return;
                     }
       
                     controllor.Send(msg);
                     task.ErrorCode = controllor.LastErrorCode;
              }
              /// <summary>
              /// Waits for the query's response within LisConfiguration.Instance.LisQueryTimeout,
              /// cutting the remaining budget by each round's elapsed time. If the convertor can
              /// confirm queries, each incoming message is converted and accepted only if Confirm
              /// matches it to the posted query. Otherwise only an Ack whose MsgId equals the
              /// task's is accepted. Any other message is ignored and the wait goes on.
              /// </summary>
              private void DoWaitQuery(LisEnvironment envir, LisSendTask task, IProtocolController controllor)
              {
                     int curWaitTime = LisConfiguration.Instance.LisQueryTimeout;
                     int tickStart = System.Environment.TickCount;
                     ILisObjectConvertor convertor = envir.Convertor;
       
                     bool canConfirmQuery = convertor.CanConfirmQuery;
                     while (!this.work.CancellationPending)
                     {
                            LisMessage msg = controllor.WaitMessage(curWaitTime);

                            // Any controller error ends the wait with that code, even if a message
                            // came back.
                            if (LisErrorCode.Success != controllor.LastErrorCode)
                            {
                                   task.ErrorCode = controllor.LastErrorCode;
                                   LisRecorder.RecordInfo(this.internalLogger, "wait response is failed,error code is {0} .", task.ErrorCode);
                                   return;
                            }
                            else if (null != msg)
                            {
                                   if (canConfirmQuery)
                                   {
                                          //如果查询超时了以后来数据，可能不是本次查询数据，所以需要重新解析查询数据并确认
                                          object responseData = convertor.ToObject(msg, null);
       
                                          if (convertor.Confirm(task.PostValue, responseData))
                                          {
                                                 task.Result = responseData;
                                                 task.ErrorCode = LisErrorCode.Success;
                                                 LisRecorder.RecordInfo(this.internalLogger, "wait response is {0},error code is {1} .", task.ErrorCode == LisErrorCode.Success, task.ErrorCode);
                                                 return;
                                          }
                                   }
                                   else if (LisMsgType.Ack == msg.MsgType && msg.MsgId == task.MsgId)
                                   {
                                          task.Result = convertor.ToObject(msg, null);
                                          // A matched Ack that converts to null counts as
                                          // ObjectToMessage.
                                          task.ErrorCode = null == task.Result ? LisErrorCode.ObjectToMessage : LisErrorCode.Success;
                                          LisRecorder.RecordInfo(this.internalLogger, "wait response is {0},error code is {1} .", task.ErrorCode == LisErrorCode.Success, task.ErrorCode);
                                          return;
                                   }
                            }
       
                            // Example: with a budget of 10000, a first round that returns an
                            // unmatched message after 4000 ms leaves 6000 for the next
                            // WaitMessage. Reaching 0 or less gives TimeOutError.
                            int waitTimeCostByOneRound = Math.Abs(System.Environment.TickCount - tickStart);
                            tickStart = System.Environment.TickCount;
                            curWaitTime -= waitTimeCostByOneRound;
                            if (curWaitTime <= 0)
                            {
                                   task.ErrorCode = LisErrorCode.TimeOutError;
                                   LisRecorder.RecordInfo(this.internalLogger, "wait response is failed,error code is {0} .", task.ErrorCode);
                                   return;
                            }
                     }
       
                     task.ErrorCode = LisErrorCode.UserAborted;
              }
              #endregion
              #region EventArgs Report

              /// <summary>
              /// Raises ProgressChanged for the task in context.DoingTask, passing its percentage
              /// and, as user state, its posted object. Does nothing when no task is in progress.
              /// Handler exceptions are treated as in OnWorkFinished.
              /// </summary>
              private void ReportTaskProgress()
              {
                     try
                     {
                            LisSendTask task = this.context.DoingTask;
                            if (null == task)
                                   return;
       
                            var handler = this.progressChanged;
                            if (null != handler)
                                   handler(this, new ProgressChangedEventArgs(task.ProgressPercentage, task.PostValue));
                     }
                     catch (Exception exception)
                     {
                            LisRecorder.RecordInfo(this.internalLogger, exception);
                            if (Quavito.Hematology.Utility.ExceptionHelper.IsCritialException(exception))
                                   throw;
                     }
              }

              /// <summary>
              /// Raises WorkFinished with isQuery true for Cmd tasks and false for Evt tasks; a
              /// task of any other message type raises nothing.
              /// </summary>
              private void ReportTaskFinished(LisSendTask task)
              {
                     LisWorkFinishEventArgs e = null;
                     if (LisMsgType.Evt == task.MsgType)
                     {
                            e = new LisWorkFinishEventArgs(false, task.PostValue, task.ErrorCode, task.Result, task.ErrorDetail);
                            OnWorkFinished(e);
                     }
                     else if (LisMsgType.Cmd == task.MsgType)
                     {
                            e = new LisWorkFinishEventArgs(true, task.PostValue, task.ErrorCode, task.Result, task.ErrorDetail);
                            OnWorkFinished(e);
                     }
              }
              #endregion
       }
}
