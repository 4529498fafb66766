/*
 * Serves one accepted CellaVision TCP connection. It builds the per-connection context from the
 * server's settings, then on each Poll checks the stream, waits for one message, converts it to an
 * object and routes it. Command messages become queries whose response, set by the notifier, is
 * encoded into frames and sent back, followed by an EOT byte; every other type is forwarded as an
 * event with no reply. Failures set breakOff through the ref parameters, and the stream is
 * disposed in OnEndPollingLoop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Quavito.Hematology.Utility;


namespace Quavito.Hematology.LisServicePlatform
{
	public class CellaVisionLabSystemProxyClient :
		AcceptedTcpClientWorker
			<CellaVisionLabSystemClientStartArg, CellaVisionLabSystemClientContext, CellaVisionLabSystemServerContext>
	{
		#region Construction

		/// <summary>
		/// The notifier may be null; every notification below is skipped in that case.
		/// </summary>
		internal CellaVisionLabSystemProxyClient(ICellaVisionLabSystemProxyNotifier srcNotifier, ILisLogger srcLogger,
			CancellationTokenSource srcCancellation)
			: base(srcCancellation)
		{
			notifier = srcNotifier;
			logger = srcLogger;
		}

		#endregion

		#region Methods

		#region Overrided

		public override string Name
		{
			get { return "CVConnection"; }
		}

		protected override void RecordDailyInfo(string appLogKey, string errorCode, Exception exception)
		{
			// Joins appLogKey and errorCode with one space into the text recorded alongside the
			// exception.
			string userData = string.Format(CultureInfo.CurrentCulture, "{0} {1}", appLogKey, errorCode);
			LisRecorder.RecordDailyInfo(logger, userData, exception);
		}

		protected override void RecordInfo(Exception exception)
		{
			LisRecorder.RecordInfo(logger, exception);
		}

		protected override void RecordInfo(string format, params object[] parameters)
		{
			LisRecorder.RecordInfo(logger, format, parameters);
		}

		protected override CellaVisionLabSystemClientStartArg CreateStartArg(
			CellaVisionLabSystemServerContext context, TcpClient client)
		{
			CellaVisionLabSystemClientStartArg arg = base.CreateStartArg(context, client);
			// A null server context falls back to the default code page.
			arg.EncodingCodePage = context == null ? CellaVisionEncodings.DefaultEncoding : context.EncodingCodePage;
			ILisObjectConvertor convertor = context == null ? null : context.Convertor;
			// Each start argument gets the result of Clone() on the server's convertor instead of
			// the server's own reference; a missing convertor stays null.
			arg.Convertor = convertor == null ? null : (ILisObjectConvertor) convertor.Clone();
			return arg;
		}

		protected override CellaVisionLabSystemClientContext CreateContext(CancellationTokenSource cancellation,
			CellaVisionLabSystemClientStartArg arg)
		{
			CellaVisionLabSystemClientContext context = base.CreateContext(cancellation, arg);
			// A missing arg yields an empty code page, which is left to GetEncodingOrDefault to
			// resolve.
			string encodingCodePage = arg == null ? string.Empty : arg.EncodingCodePage;
			context.LocalEndpoint = NetworkHelper.GetLocalEndPoint(context.Client);
			context.RemoteEndpoint = NetworkHelper.GetRemoteEndPoint(context.Client);
			context.Encoding = CellaVisionEncodings.GetEncodingOrDefault(encodingCodePage);
			// Order matters: the controller is built over this stream and the encoding set just
			// above.
			context.Stream = new TcpStream(logger, context.Client);
			context.Controller = new CellaVisionProtocolController(context.Stream, context.Encoding);
			context.Convertor = arg.Convertor;
			return context;
		}


		protected override void Poll(CancellationTokenSource cancellation, CellaVisionLabSystemClientContext context,
			ref bool breakOff, ref int timeout)
		{
			base.Poll(cancellation, context, ref breakOff, ref timeout);
			string logObjectName = GetLogObjectName(context);
			// A missing or no-longer-alive stream ends this poll with breakOff set, without
			// attempting a read.
			bool isAlive = IsAlive(context);

			if (!isAlive)
			{
				LisRecorder.RecordInfo(logger, "{0}:break.", logObjectName);
				breakOff = true;
				return;
			}

			LisMessage message = ReadMessage(context, ref timeout);
			HandleMessage(cancellation, context, ref breakOff, message);
		}

		protected override void OnBeginPollingLoop(CancellationTokenSource cancellation,
			CellaVisionLabSystemClientContext context)
		{
			base.OnBeginPollingLoop(cancellation, context);
			string logObjectName = GetLogObjectName(context);
			RecordInfo("{0}.Loop:begin.", logObjectName);
		}

		protected override void OnEndPollingLoop(CancellationTokenSource cancellation,
			CellaVisionLabSystemClientContext context)
		{
			base.OnEndPollingLoop(cancellation, context);
			// A null context passes null here instead of throwing.
			TcpStream stream = context == null ? null : context.Stream;
			ObjectHelper.SafeDispose(stream);
		}

		#endregion


		private bool IsAlive(CellaVisionLabSystemClientContext context)
		{
			TcpStream stream = context == null ? null : context.Stream;
			return stream != null && stream.IsAlive;
		}

		private LisMessage ReadMessage(CellaVisionLabSystemClientContext context, ref int timeout)
		{
			string logObjectName = GetLogObjectName(context);
			CellaVisionProtocolController controller = context == null ? null : context.Controller;

			if (controller == null)
			{
				return null;
			}

			// Waits up to the caller's timeout, then resets the ref timeout to 0, so the caller's
			// variable holds 0 after this call.
			LisMessage message = controller.WaitMessage(timeout);
			timeout = 0;
			LisRecorder.RecordInfoIf(message != null, logger, "{0}.ReadMessage:message arrived.", logObjectName);
			return message;
		}

		private string GetLogObjectName(CellaVisionLabSystemClientContext context)
		{
			IPEndPoint localEndpoint = context == null ? null : context.LocalEndpoint;
			IPEndPoint remoteEndpoint = context == null ? null : context.RemoteEndpoint;
			// With a null context both endpoints format as empty, giving "CVConnection( - )".
			return string.Format(CultureInfo.CurrentCulture, "{0}({1} - {2})", Name, localEndpoint, remoteEndpoint);
		}

		private void HandleMessage(CancellationTokenSource cancellation, CellaVisionLabSystemClientContext context,
			ref bool breakOff, LisMessage message)
		{
			// A null message means nothing arrived within the timeout; breakOff is left unchanged.
			if (message == null)
			{
				// Timeout
				return;
			}

			LisMsgType msgType = message.MsgType;
			string logObjectName = GetLogObjectName(context);
			ILisObjectConvertor convertor = context == null ? null : context.Convertor;
			// A conversion failure and a missing convertor both give null, which is treated as
			// fatal for this connection.
			object userEntity = convertor == null ? null : convertor.ToObject(message, null);

			if (userEntity == null)
			{
				LisRecorder.RecordInfo(logger, "{0} handle message {1}, convert fail.", logObjectName, msgType);
				breakOff = true;
				return;
			}

			// Only Cmd messages get a reply; every other type, known or not, goes to
			// HandleNotifyEvent.
			switch (msgType)
			{
				case LisMsgType.Cmd:
				{
					HandleQuery(cancellation, context, ref breakOff, userEntity);
					break;
				}

				default:
				{
					HandleNotifyEvent(cancellation, context, ref breakOff, userEntity);
					break;
				}
			}
		}

		private void SendEot(CellaVisionLabSystemClientContext context)
		{
			TcpStream stream = context == null ? null : context.Stream;

			if (stream == null)
			{
				return;
			}

			// A failed EOT write is logged but not reported to the caller and does not set
			// breakOff.
			LisErrorCode error = stream.WriteByteWithLog(AstmKeyWord.CtrllEot);
			LisRecorder.RecordInfoIf(error != LisErrorCode.Success, logger, "{0} fail to write eot.",
				GetLogObjectName(context));
		}

		private void HandleQuery(CancellationTokenSource cancellation, CellaVisionLabSystemClientContext context,
			ref bool breakOff, object query)
		{
			string logObjectName = GetLogObjectName(context);
			// Collects failures that should close the connection; it is applied to breakOff in the
			// finally block, so it takes effect on every exit path, including an exception.
			bool needBreak = false;

			try
			{
				ICellaVisionLabSystemProxyNotifier theNotifier = notifier;
				// Response starts null and is read back after NotifyQuery, so a handler replies by
				// setting arg.Response.
				var arg = new CellaVisionLabSystemProxyRequestEventArgs(this)
				          {
					          Request = query,
					          Response = null
				          };

				CodeSnippets.ExecuteIf(theNotifier != null, () => { theNotifier.NotifyQuery(arg); });

				// Response to client
				TcpStream stream = context == null ? null : context.Stream;
				CellaVisionProtocolController controller = context == null ? null : context.Controller;
				ILisObjectConvertor convertor = context == null ? null : context.Convertor;
				object response = arg.Response;
				// Encoding needs a controller, a convertor and a non-null response; if any is
				// missing, including when no notifier set a response, no frames are built.
				IList<AstmSendFrameRecord> frameRecords = controller == null || convertor == null || response == null
					                                          ? null
					                                          : controller.EncodeAndGenerateSendFrames(convertor,
						                                          response);

				// Frame records are turned into raw byte frames for sending; null at either stage
				// counts as an encode failure that breaks the connection.
				IList<byte[]> frames = frameRecords == null ? null : controller.ToSendFrames(frameRecords);
				needBreak = needBreak || frames == null;

				if (frames == null)
				{
					LisRecorder.RecordInfo(logger, "{0} encode response fail, query is {1}, response is {2}.",
						logObjectName, query, response);
					return;
				}

				// Flush input buffer and send frames
				var flushBuffer = new CacheBuffer(1024);
				LisErrorCode ret = controller == null
					                   ? LisErrorCode.StreamDisposed
					                   : controller.ReadStreamUntilProcessFinish("ProcessRemainingData", flushBuffer, stream,
						                   0, null);

				// Unlike the other steps, a failure here does not set needBreak, so the query ends
				// without a reply but the connection is not broken by it.
				if (ret != LisErrorCode.Success)
				{
					LisRecorder.RecordInfo(logger, "{0} read remaing data before response fail, query is {1}, response is {2}.",
						logObjectName, query, response);
					return;
				}

				ret = controller == null
					      ? LisErrorCode.StreamDisposed
					      : controller.EstablishSimple(stream, flushBuffer, 15000);
				needBreak = needBreak || ret != LisErrorCode.Success;

				if (ret != LisErrorCode.Success)
				{
					LisRecorder.RecordInfo(logger, "{0} establish connection for response fail, query is {1}, response is {2}.",
						logObjectName, query, response);
					return;
				}

				ret = controller == null
					      ? LisErrorCode.StreamDisposed
					      : controller.SendFramesSimple(stream, flushBuffer, frames, 15000);
				needBreak = needBreak || ret != LisErrorCode.Success;

				if (ret != LisErrorCode.Success)
				{
					LisRecorder.RecordInfo(logger, "{0} send frames fail.", logObjectName);
					return;
				}
			}
			finally
			{
				// Runs on every exit path, including success and exceptions from the notifier: the
				// query is logged as finished and an EOT byte is written.
				LisRecorder.RecordInfo(logger, "{0}, handle query finished.)", logObjectName);
				SendEot(context);

				if (needBreak)
				{
					breakOff = true;
				}
			}
		}

		private void HandleNotifyEvent(CancellationTokenSource cancellation, CellaVisionLabSystemClientContext context,
			ref bool breakOff, object evt)
		{
			ICellaVisionLabSystemProxyNotifier theNotifier = notifier;

			CodeSnippets.ExecuteIf(theNotifier != null,
				() =>
				{
					// Events carry only Request; any Response a handler sets is ignored.
					theNotifier.NotifyEvent(new CellaVisionLabSystemProxyRequestEventArgs(this)
					                        {
						                        Request = evt
					                        });
				});

			string logObjectName = GetLogObjectName(context);
			LisRecorder.RecordInfo(logger, "{0}, handle event finished.", logObjectName);
		}

		#endregion

		#region Fields

		private ICellaVisionLabSystemProxyNotifier notifier;
		private ILisLogger logger;

		#endregion
	} // class CellaVisionLabSystemProxyClient
} // namespace Quavito.Hematology.LisServicePlatform
