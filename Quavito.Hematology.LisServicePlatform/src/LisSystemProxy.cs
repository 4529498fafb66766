/*
 * Runs a background listener that waits for a LIS stream and reads messages from it through a
 * protocol controller. Event messages raise ResultArrived, and command messages raise
 * QueryArrived, with an Ack sent back when a handler supplies a response. Run starts the
 * BackgroundWorker with the environment, and ThreadEntry creates the stream manager and drives
 * OnHandleRecevie. OnHandleRecevie alternates between WaitBuildStream and an inner message loop
 * until cancellation. exitEvent is signaled whenever the worker is not running, so Run polls it to
 * see the thread start and OnClose waits on it before disposing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;
using System.Globalization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LisServicePlatform
{
	public class LisSystemProxy : LisProxy, ILisSystemProxy
	{
		/// <summary>
		/// 初始化LisSystemProxy类的新实例。
		/// </summary>
		public LisSystemProxy(ILisLogger srcLogger):base(srcLogger)
		{
			// Created signaled because no worker runs yet; ThreadEntry resets it on entry and sets
			// it again in its finally block.
			exitEvent = new EventWaitHandle(true, EventResetMode.ManualReset);
			worker = new BackgroundWorker();
			worker.WorkerSupportsCancellation = true;
			worker.DoWork += ThreadEntry;
		}

		/// <summary>
		/// 当LIS状态发生改变时发生的事件
		/// </summary>
		public event EventHandler<LisProxyConnectionStateChangedEventArgs> ConnectionStateChanged;

		/// <summary>
		/// 当结果到达时发生的事件
		/// </summary>
		public event EventHandler<ResultArrivedEventArgs> ResultArrived;

		/// <summary>
		/// 当查询到达时发生的事件
		/// </summary>
		public event EventHandler<QueryArrivedEventArgs> QueryArrived;

		#region 属性

		/// <summary>
		/// 获取通信流的状态
		/// </summary>
		/// <value>通信流的状态。</value>
		public override LisStreamState LisState
		{
			get
			{
				// Each link is read once into a local, so the null checks and the use see the same
				// object; a missing manager, builder or stream yields None.
				var sManager = streammanager;
				var builder = sManager == null ? null : sManager.InternalBuilder;
				var stream = builder == null ? null : builder.CurStreamInternal;
				if (stream != null)
				{
					return stream.State;
				}
				return LisStreamState.None;
			}
		}
		#endregion

		#region 方法

		/// <summary>
		///运行LIS进程
		/// </summary>
		/// <param name="environment">LIS运行时必要的环境信息，各个等待器，转换器等等。</param>
		/// <returns>LIS进程是否开始启动。false：启动失败，true：启动成功。</returns>
		public bool Run(LisEnvironment environment)
		{
			if (null == environment)
			{
				throw new ArgumentNullException("environment");
			}

			if (environment.Convertor == null)
			{
				throw new ArgumentNullException("environment");
			}

			lock (Syncobject)
			{
				if (IsDisposed)
				{
					return false;
				}
				// If the worker is already running, this environment is ignored and the method
				// only reports whether the running thread has started.
				if (!worker.IsBusy)
				{
					worker.RunWorkerAsync(environment);
				}
			}
			// Checks six times, at i = 0, 500, …, 2500, sleeping 500 ms between checks, so about
			// three seconds. It returns true as soon as exitEvent is found reset, meaning
			// ThreadEntry has begun. A thread that started and already finished within that window
			// also yields false.
			for (int i = 0; i < 3000; i += 500)
			{
				if (!exitEvent.WaitOne(0))
				{
					return true;
				}
				if(!IsDisposed)Thread.Sleep(500);
			}
			return false;
		}

		/// <summary>
		/// 当流管理器关闭时调用该方法
		/// </summary>
		protected override void OnClose()
		{
			// Cancellation is cooperative, so the wait below lasts until the current WaitMessage
			// (up to 4000 ms), CreateStream (200 ms) or query wait (500 ms) returns and a loop
			// sees CancellationPending.
			worker.CancelAsync();
			exitEvent.WaitOne();
			if (streammanager != null)
				streammanager.Dispose();
			worker.Dispose();
			exitEvent.Dispose();
		}

		/// <summary>
		/// 当结果到达时，调用该方法。
		/// </summary>
		/// <param name="sender">触发该事件的对象。</param>
		/// <param name="e">事件参数。</param>
		protected virtual void OnResultArrived(object sender, ResultArrivedEventArgs e)
		{
			try
			{
				// The delegate is copied so an unsubscribe between the check and the call cannot
				// null it; subscriber exceptions are logged and swallowed unless classed as
				// critical.
				var handler = ResultArrived;
				if (handler != null)
				{
					handler(this, e);
				}
			}
			catch (Exception ex)
			{
                LisRecorder.RecordInfo(internalLogger, ex);
				if (ExceptionHelper.IsCritialException(ex))
					throw;
			}
		}

		/// <summary>
		/// 当查询到达时，调用该方法。
		/// </summary>
		/// <param name="sender">触发该事件的对象。</param>
		/// <param name="e">事件参数。</param>
		protected virtual void OnQueryArrived(object sender, QueryArrivedEventArgs e)
		{
			try
			{
				if (e == null)
				{
					return;
				}
				var handler = QueryArrived;
				try
				{
					if (handler != null)
					{
						handler(this, e);
					}
					else
					{
						// With no subscriber the handle is set at once, so OnHandleQurey stops
						// waiting, finds Response null and sends nothing.
						e.WaitHandler.Set();
					}
				}
				catch (Exception ex)
				{
					// The handle is also set when a handler throws, so the worker is not left
					// waiting; the rethrow reaches the outer catch, which logs again and swallows
					// non-critical exceptions.
					e.WaitHandler.Set();
					LisRecorder.RecordInfo(internalLogger, ex);
					throw;
				}
			}
			catch (Exception ex)
			{
				LisRecorder.RecordInfo(internalLogger, ex);
				if (ExceptionHelper.IsCritialException(ex))
					throw;
			}
		}

		/// <summary>
		/// 监听线程的入口
		/// </summary>
		/// <param name="sender">触发该事件的对象。</param>
		/// <param name="e">包含事件数据的对象 </param>
		private void ThreadEntry(object sender, DoWorkEventArgs e)
		{
			try
			{
				LisRecorder.RecordInfo(internalLogger, "LisSystemProxy.ThreadEntry:entry");
				lock (Syncobject)
				{
					// Reset under Syncobject and skipped once disposed.
					if(!IsDisposed)exitEvent.Reset();
				}

				var env = e.Argument as LisEnvironment;
					
				// Assigned on the worker thread; OnClose and LisState read this field from other
				// threads.
				streammanager = new LisStreamManager(internalLogger, env);
				OnHandleRecevie(env);
			}
			catch (Exception ex)
			{
				LisRecorder.RecordInfo(internalLogger, ex);
				throw;
			}
			finally
			{
				// Set in finally so OnClose's WaitOne returns even when the loop throws.
				exitEvent.Set();
				OnLisProxyExitWork();
				LisRecorder.RecordInfo(internalLogger, "LisSystemProxy.ThreadEntry:leave");
			}
		}

		/// <summary>
		/// 接收处理消息的处理逻辑。
		/// </summary>
		/// <param name="enir">LIS系统需要的环境信息和必要的组件。</param>
		private void OnHandleRecevie( LisEnvironment enir)
		{
			LisSystemContext context = new LisSystemContext();
			// Each pass waits for a stream, then reads messages until a break signal,
			// cancellation, or an error on a dead stream ends the inner loop.
			while (!worker.CancellationPending)
			{
				LisRecorder.RecordInfo(internalLogger, "to wait a connect");
				var stream = WaitBuildStream(context);
				if (stream != null)
				{
					bool needBreak = false;
					try
					{
						var convertor = enir.Convertor;
						LisRecorder.RecordInfo(internalLogger, "to create protocol controller");
						var protocolController = ProtocolController.New(enir, stream);
						LisRecorder.RecordInfo(internalLogger, "to wait a message.");
						while (!worker.CancellationPending)
						{
							// When a pending break signal is found, the loop ends and the finally
							// block releases the stream and calls Break.
							needBreak = DetectingAndResetBreakSignal();
							if (needBreak)
								break;
							var msg = protocolController.WaitMessage(4000);
							if (msg != null)
							{
								HandleMessage(convertor,protocolController, msg);
							}
							// Timeouts and Success keep reading; any other error is logged but
							// ends the loop only if the stream is no longer alive.
							if (protocolController.LastErrorCode!= LisErrorCode.TimeOutError && LisErrorCode.Success!= protocolController.LastErrorCode)
							{
								LisRecorder.RecordInfo(internalLogger, "exit wait message because of the error {0}", protocolController.LastErrorCode);
								if (!protocolController.Stream.IsAlive)
									break;
							}
						}
					}
					finally
					{
						// Runs on every exit path; an exception from HandleMessage still releases
						// the stream, then propagates to ThreadEntry and ends the worker.
						streammanager.ReleaseStream(stream);
						if (needBreak)
						{
							Break(context);
						}
					}
				}
			}
		}

		/// <summary>
		/// 刷新整个通信系统。
		/// </summary>
		/// <param name="context">Lis系统的上下文信息。</param>
		private void Break(LisSystemContext context)
		{
			LisStreamManager manager = null;
			try
			{
				manager = streammanager;
				if (manager == null)
				{
					return;
				}
				manager.Break();
				// Passing null as the new stream reports a disconnect caused by the break signal
				// if a stream was recorded.
				CheckAndUpdateLastestStream(true,context,null);
			}
			finally
			{
				LisRecorder.RecordInfo(internalLogger, "LisSystemProxy.Break:finished, manager is {0}.", manager);
			}
		}

		/// <summary>
		/// 内部辅助程序，用于检测和消除刷新命令。
		/// </summary>
		private void DetectAndElimateBreakSignal()
		{
			var findOne = false;
			try
			{
				findOne = DetectingAndResetBreakSignal();
			}
			finally
			{
				// Logs only when a signal was actually found and cleared.
				LisRecorder.RecordInfoIf(findOne, internalLogger, "LisSystemProxy.DetectAndElimateBreakSignal:finisehd.");
			}
		}

		/// <summary>
		/// 处理消息
		/// </summary>
		/// <param name="convertor">转换器</param>
		/// <param name="tcontroller">协议控制器</param>
		/// <param name="msg">消息包</param>
		private void HandleMessage(ILisObjectConvertor convertor, IProtocolController tcontroller, LisMessage msg)
		{
			var result = convertor.ToObject(msg, null);
			if (result == null)
			{
				LisRecorder.RecordInfo(internalLogger, " the message convert to object is failed");
				return;
			}
			LisRecorder.RecordInfo(internalLogger, " the message ID is {0}, type is {1}", msg.MsgId, msg.MsgType);
			
			// Evt yields a result event carrying a new list of the raw parts; Cmd yields a query;
			// any other type is converted and then dropped.
			if (msg.MsgType == LisMsgType.Evt)
			{
				var args = new ResultArrivedEventArgs(result, new List<byte[]>(msg.RawMessage));
				OnResultArrived(this, args);
			}
			else if (msg.MsgType == LisMsgType.Cmd)
			{
				OnHandleQurey(convertor,tcontroller, result, msg.MsgId);
			}
		}

		/// <summary>
		/// 等待建立流，期间检测并消除刷新命令。
		/// </summary>
		/// <param name="context">Lis系统的上下文信息。</param>
		/// <returns>建立的流。</returns>
		private ILisStream WaitBuildStream(LisSystemContext context)
		{
			while (!worker.CancellationPending)
			{
				DetectAndElimateBreakSignal();
				// Each attempt waits 200 ms, so break signals and cancellation are checked about
				// that often while unconnected.
				var stream = streammanager.CreateStream(200);
				// A null result is also recorded; after a released stream, the first null attempt
				// raises a disconnect notification.
				CheckAndUpdateLastestStream(false,context,stream); 
				if (stream != null)
				{
					return stream;
				}
				if (streammanager.IsDisposed)
				{
					// A disposed manager will never produce a stream, so waiting stops and the
					// outer loop retries only if not cancelled.
					LastErrorCode = LisErrorCode.StreamDisposed;
					return null;
				}
				if (worker.CancellationPending)
					break;
			}
			return null;
		}

		/// <summary>
		/// 检测并且更新最后一次使用的流，如果发生变化，则通知外界应用程序
		/// </summary>
		/// <param name="causedByBreakSignal">是否是发送刷新引起的。</param>
		/// <param name="context">Lis系统上下文</param>
		/// <param name="stream">引起变化的流</param>
		private void CheckAndUpdateLastestStream(bool causedByBreakSignal,LisSystemContext context,ILisStream stream)
		{
			var streamOld = context.LastestStream;
			// Reference comparison, so repeated null attempts while waiting raise nothing.
			if (stream == streamOld)
				return;

			context.LastestStream = stream;
			RaiseConnectionStateChanged(causedByBreakSignal, streamOld, stream);
		}

		/// <summary>
		/// 发出连接状态发生变化的事件。
		/// </summary>
		/// <param name="causedByBreakSignal">连接状态发生变化是否是刷新命令引起的？</param>
		/// <param name="streamOld">原来的流</param>
		/// <param name="stream">现在的流</param>
		private void RaiseConnectionStateChanged(bool causedByBreakSignal, ILisStream streamOld, ILisStream stream)
		{
			// Example: old null, new stream gives connectedOld false and connectedNew true;
			// replacing one stream by another gives true and true.
			bool connectedOld = !(streamOld == null);
			bool connectedNew = !(stream == null);
			DelegateHelper.RaiseEvent(ConnectionStateChanged, this, new LisProxyConnectionStateChangedEventArgs(causedByBreakSignal, connectedOld, connectedNew));
		}

		/// <summary>
		/// 处理查询
		/// </summary>
		/// <param name="convertor">转换器</param>
		/// <param name="tcontroller">协议控制器</param>
		/// <param name="qurey">查询消息</param>
		/// <param name="msgId">消息编码</param>
		private void OnHandleQurey(ILisObjectConvertor convertor, IProtocolController tcontroller, object qurey, int msgId)
		{
			LisMessage response = null;
			var e = new QueryArrivedEventArgs(qurey);
			try
			{
				OnQueryArrived(this, e);
				LisRecorder.RecordInfo(internalLogger, "wait the qurey response!");
				bool isTimeOut = false;
				// WaitOne returns true once signaled, so isTimeOut is actually true when a handler
				// answered; the loop otherwise ends only on cancellation.
				while (!worker.CancellationPending && !isTimeOut) { isTimeOut = e.WaitHandler.WaitOne(500); }
				var res = e.Response;
				// Replies only when the handle was signaled and a Response was set.
				if (!isTimeOut || res == null)
				{
					return;
				}
				// The reply reuses the incoming message ID with type Ack, pairing it with the
				// query.
				response = tcontroller.CreateEmptyMsg();
				response.MsgId = msgId;
				response.MsgType = LisMsgType.Ack;
				if (!convertor.ToMessage(res, response))
				{
					LisRecorder.RecordInfo(internalLogger, "response to message is  failed!");
					return;
				}
				tcontroller.Send(response);
				if (tcontroller.LastErrorCode== LisErrorCode.Success)
				{
					LisRecorder.RecordInfo(internalLogger, "send response is success!");
				}
				else
				{
					LisRecorder.RecordInfo(internalLogger, "send response is failed,error code is {0}!", tcontroller.LastErrorCode);
				}
			}
			finally
			{
				e.WaitHandler.Dispose();
			}
		}
		#endregion

		#region 数据
		private EventWaitHandle exitEvent;
		private BackgroundWorker worker;
		private LisStreamManager streammanager;

		#region class LisSystemContext
		/// <summary>
		/// LisSystemProxy使用的上下文类
		/// </summary>
		private class LisSystemContext
		{
			/// <summary>
			/// Holds the stream last reported through ConnectionStateChanged, starting null.
			/// </summary>
			private ILisStream lastestStream;
			/// <summary>
			///最近使用的流
			/// </summary>
			/// <value>最近使用的流</value>
			public ILisStream LastestStream
			{
				get { return lastestStream; }
				set { lastestStream = value; }
			}
			#region 重载实现
			public override string ToString()
			{
				return string.Format(CultureInfo.CurrentCulture, "LisSystemContext(lastestStream={0})", lastestStream);
			}
			#endregion 
		}
		#endregion
		#endregion

	}
}
