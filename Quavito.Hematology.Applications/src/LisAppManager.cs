/*
 * Serves the active LIS connection held by LisActivateService to callers. It hands out the static
 * table of supported HL7 protocol descriptions, loads the active connection as a LisModel, applies
 * changed communication settings, reports serial-number use and starts reconnects. At construction
 * it registers the vetXpert rows of that table with the third-party protocol version manager. A
 * settings edit runs renew, file-transfer directory setup, update and then a user log entry, in
 * that order, and stops at the first failure. Reconnects run off the caller's thread, and a shared
 * counter lets only one run at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.Utility;
using Quavito.Hematology.XpertOperation;

namespace Quavito.Hematology.Applications
{
	internal class LisAppManager : ServiceProviderBase, ILisAppManager
	{
		/// <summary>
		/// Each entry holds a name, a resource id for display, a version string and a product. The
		/// constructor reads only the vetXpert rows, so the registered map is version 1.0 and
		/// version 2.0, each mapped to its name.
		/// </summary>
		private static readonly List<LisProtocolDescription> protocolDictionary = new LisProtocolDescription[]
		{
			new LisProtocolDescription("BC6800HL7V1", "IDS_SET_PROTOCOL_HL7", "1.0", "BC-6800"),
			new LisProtocolDescription("BC6800HL7V2", "IDS_SET_PROTOCOL_HL7", "2.0", "BC-6800"),
			new LisProtocolDescription("BC6800HL7V3", "IDS_SET_PROTOCOL_HL7", "3.0", "BC-6800"),
			new LisProtocolDescription("BC6800HL7V4", "IDS_SET_PROTOCOL_HL7", "4.0", "BC-6800"),
			new LisProtocolDescription("BC6800HL7V5", "IDS_SET_PROTOCOL_HL7", "5.0", "BC-6800"),
			new LisProtocolDescription("BC6800HL7V6", "IDS_SET_PROTOCOL_HL7", "6.0", "BC-6800"),
			new LisProtocolDescription("BC6800HL7V8", "IDS_SET_PROTOCOL_HL7", "8.0", "BC-6800"),
			new LisProtocolDescription("BC6000HL7V1", "IDS_SET_PROTOCOL_HL7", "1.0", "BC-6000"),
            new LisProtocolDescription("vetXpertHL7V1", "IDS_SET_PROTOCOL_HL7", "1.0", "vetXpert"),
                        new LisProtocolDescription("vetXpertHL7V2", "IDS_SET_PROTOCOL_HL7", "2.0", "vetXpert")
		}.ToList();

		public LisAppManager(ClientServiceProviderContextBase srcContext)
			: base(srcContext)
		{
			//添加对LIS三方协议的版本管理
			var protocolVersions = new Dictionary<string, string>();
			// Pairs are version to name. Distinct drops only exact duplicate pairs, so two
			// vetXpert rows with the same version but different names would make Add below throw
			// ArgumentException.
			var protocols = (from p in protocolDictionary
							where p.Product == "vetXpert"
							select new KeyValuePair<string, string>(p.Version, p.Name)).Distinct();
			foreach (var protocol in protocols)
			{
				protocolVersions.Add(protocol.Key, protocol.Value);
			}
			// Runs on every construction, so the version manager gets the map built from the table
			// as it stands at that moment.
			ProtocolVersionManageLISThirdParty.Instance.SetProtocolVersion(protocolVersions);
		}

		#region ILisAppManager 成员

		public CommunicationCatalogs GetsCommunicationCatalogs()
		{
			return CommunicationCatalogs.Instance;
		}

		public List<LisProtocolDescription> GetsProtocolDictionary()
		{
			// The static list itself is returned. A caller that changes it changes what every
			// later call and every instance sees.
			return protocolDictionary;
		}

		public LisModel LoadLis()
		{
			var activeLis = LisActivateService.Instance.ActiveLis;
			// When no connection is active the result is null, not an empty model.
			var result = null == activeLis ? null : new LisModel(activeLis);

			// In exhibit mode the model is shown as connected with no pending requests, whatever
			// the real link state. Only the returned model changes; the connection itself is not
			// touched.
			if (ServerMode.Instance.IsExhibitMode && null != result)
			{
				result.IsConnected = true;
				result.NonPostedRequestCount = 0;
			}

			return result;
		}

		/// <summary>
		/// Returns false when no connection is active or any step fails. Returns true when the new
		/// settings are applied, and also when they equal the current ones, in which case nothing
		/// is done.
		/// </summary>
		public bool EditLis(LisModel lis)
		{
			ILis activeLis = null;
			CommunicationInfo srcInfo = null;
			var computedRenewRes = false;
			var computedUpdateRes = false;
			var isCommunicationInfoChanged = false;
			var isSuccess = false;

			try
			{
				activeLis = LisActivateService.Instance.ActiveLis;
				if (null == activeLis)
				{
					return false;
				}

				srcInfo = activeLis.CommunicationInfo;

				isCommunicationInfoChanged
					= !srcInfo.Equals(lis.CommunicationInfo);
				// Order matters. The channel is renewed with the new info and the LIS directories
				// first, then the file transfer directory is set, then the active connection is
				// updated. A failure at any step returns false and skips the later steps and the
				// user log.
				if (isCommunicationInfoChanged)
				{
					// renew
					computedRenewRes = LisActivateService.Instance.Renew(
						lis.CommunicationInfo
                        , ServerAppEnvironment.LisCommunicationDir
                        , ServerAppEnvironment.HistoryLisFileDir);
					if (!computedRenewRes)
					{
						return false;
					}

					//安文件通讯方式后，设置中间件转移目录
					ApplicationsHelper.SetFileTransferProxyDirectory(lis.CommunicationInfo);
					computedUpdateRes = ApplicationsHelper.Update(activeLis);
					if (!computedUpdateRes)
					{
						return false;
					}

					// 记录需要日志, 并输出信息
					UserLogger.RecordEvent(string.Empty
						, LogHelper.GetOperatorStr(Context)
						, LogType.OtherLog
						, ResManager.GetStrOrId("IDS_MENU_SYSTEM_SETUP")
						, GetMsg(lis.CommunicationInfo)
						, LogHelper.GetAccessLevel(Context));
				}

				isSuccess = true;
				return isSuccess;
			}
			finally
			{
				// Runs on every exit, including the early false returns, so the logged flags show
				// how far the edit got.
				GenericLogger<TraceLogger>.RecordInfo(
					"LisAppManager.EditLis:finished, lis is {0}, dolis is {1}, src is {2}, renewRes is {3}, updateRes is {4}, isCommunicationInfoChanged is {5}, isSuccess is {6}.",
					lis, activeLis, srcInfo, computedRenewRes, computedUpdateRes, isCommunicationInfoChanged, isSuccess);
			}
		}

		/// <summary>
		/// True only when an active connection exists and its serial number usage is Use.
		/// </summary>
		public bool SupportSerialNo()
		{
			ILis activeLis = null;
			var isSuccess = false;

			try
			{
				activeLis = LisActivateService.Instance.ActiveLis;
				if (null == activeLis)
				{
					return false;
				}

				isSuccess = true;
				return LisSerialNoUsage.Use == activeLis.SerialNoUsage;
			}
			finally
			{
				// Logs only when no connection was active, because the normal path sets isSuccess
				// before it returns.
				if (!isSuccess)
				{
					GenericLogger<TraceLogger>.RecordInfo("LisAppManager.SupportSerialNo:finished, dolis is {0}, isSuccess is {1}",
						activeLis, isSuccess);
				}
			}
		}

		public bool TriggerReconnect()
		{
			try
			{
				// The reconnect is queued to run asynchronously. True means it was started, not
				// that it succeeded; its result appears only in the trace log of DoReconnectLis.
				Action action = this.DoReconnectLis;
				action.BeginInvoke(null, null);

				return true;
			}
			catch (System.Exception ex)
			{
				GenericLogger<ExceptionLogger>.RecordInfo(ex);
				// Critical exceptions are rethrown. Any other exception is logged and reported as
				// false.
				if (ExceptionHelper.IsCritialException(ex))
				{
					throw;
				}

				return false;
			}
		}

		#endregion

		/// <summary>
		/// Builds the one-line summary of the new settings that EditLis writes to the user log,
		/// with labels taken from resources.
		/// </summary>
		private string GetMsg(CommunicationInfo info)
		{
			var srcInfo = new StringBuilder();
			// A Files channel lists the shared send and receive directories. Any other channel
			// lists server mode, address, port and acknowledgement settings.
			var isServer = info.ChannelType == CommunicationChannel.Files;
			if (isServer)
			{
				srcInfo.Append(ResManager.GetStrOrId(IDConstants.IDS_LIS_SET_FILE_SHARING) + ": "
					+ ResManager.GetStrOrId(IDConstants.IDS_OPEN));
				srcInfo.Append(", " + ResManager.GetStrOrId(IDConstants.IDS_LIS_SET_FILE_LABXPERT_SEND) + ": " + info.ResultDirectory);
				srcInfo.Append(", " + ResManager.GetStrOrId(IDConstants.IDS_LIS_SET_FILE_LABXPERT_RECEIVE) + ": " + info.WorksheetDirectory);
			}
			else
			{
				srcInfo.Append(ResManager.GetStrOrId(IDConstants.IDS_SET_LABXPERT_AS_SERVER) + ": "
					+ (info.ChannelType == CommunicationChannel.TcpServer ? ResManager.GetStrOrId(IDConstants.IDS_OPEN) : ResManager.GetStrOrId(IDConstants.IDS_CLOSE)));
				// The IP address is shown only when the channel is not TcpServer; in server mode
				// only the port is listed.
				if (info.ChannelType != CommunicationChannel.TcpServer)
				{
					srcInfo.Append(", " + ResManager.GetStrOrId(IDConstants.IDS_GESETTING_COMMNICATION_IPADDRESS) + ": " + info.IPAddress);
				}
				srcInfo.Append(", " + ResManager.GetStrOrId(IDConstants.IDS_GESETTING_COMMNICATION_PORT) + ": " + info.Port);
				srcInfo.Append(", " + ResManager.GetStrOrId(IDConstants.IDS_SET_ACK_SYNCH) + ": " + (info.NeeAck ? ResManager.GetStrOrId(IDConstants.IDS_OPEN) : ResManager.GetStrOrId(IDConstants.IDS_CLOSE)));
				// AckTimeout is divided by 1000 and shown with a seconds label, so 5000 shows as
				// 5.
				srcInfo.Append(", " + ResManager.GetStrOrId(IDConstants.IDS_SET_ACK_TIMEOUT) + ": " + info.AckTimeout / 1000 + ResManager.GetStrOrId(IDConstants.IDS_COMMON_SECOND));
			}
			srcInfo.Append(", " + ResManager.GetStrOrId(IDConstants.IDS_SET_PROTOCOL_TYPR) + ": " + info.ProtocolVersion);
			srcInfo.Append(", " + ResManager.GetStrOrId(IDConstants.IDS_SET_PRINTBITIMG_TRANS) + ": " + (info.IsPrintbitimgTrans ? ResManager.GetStrOrId(IDConstants.IDS_OPEN) : ResManager.GetStrOrId(IDConstants.IDS_CLOSE)));
			srcInfo.Append(", " + ResManager.GetStrOrId(IDConstants.IDS_GESETTING_COMMNICATION_HISTTRANS) + ": " + info.HistGraph);
			srcInfo.Append(", " + ResManager.GetStrOrId(IDConstants.IDS_GESETTING_COMMNICATION_SCATTERTRANS) + ": " + info.ScatterGraph);
			srcInfo.Append(", " + ResManager.GetStrOrId(IDConstants.IDS_PARAM_SMAER_VALIDATED_FLAG_STRING) + ": " + info.ReviewedPostfix);
			// QC codes are added only when the list is non-null and non-empty.
			if (info.QualityCodes != null && info.QualityCodes.Count > 0)
			{
				srcInfo.Append(", " + ResManager.GetStrOrId(IDConstants.IDS_SET_QC_SAMPLE_COMM) + ": " + GetListToString(info.QualityCodes));
			}

			return srcInfo.ToString();
		}

		/// <summary>
		/// Joins the items with commas and no spaces, so ["A","B"] gives "A,B". An empty list gives
		/// an empty string.
		/// </summary>
		private string GetListToString(List<string> list)
		{
			var sb = new StringBuilder();
			for (var i = 0; i < list.Count; ++i)
			{
				if (i > 0)
				{
					sb.Append("," + list[i]);
				}
				else
				{
					sb.Append(list[i]);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Runs on the worker started by TriggerReconnect. The counter lets only the first of
		/// several overlapping calls reconnect.
		/// </summary>
		private void DoReconnectLis()
		{
			var counter = 0;
			ILis activeLis = null;
			var reconnectRes = false;

			try
			{
				counter = Interlocked.Increment(ref this.reconnectLisCounter);
				// Any call that does not raise the counter from 0 to 1 returns at once. With two
				// overlapping calls, the first gets 1 and reconnects, while the second gets 2 and
				// leaves; its finally brings the counter back to 1.
				if (1 != counter)
				{
					return;
				}

				activeLis = LisActivateService.Instance.ActiveLis;
				if (null != activeLis)
				{
                    reconnectRes = activeLis.Reconnect(ServerAppEnvironment.LisCommunicationDir, ServerAppEnvironment.HistoryLisFileDir);
				}
			}
			finally
			{
				// Every call undoes its own increment, including calls that returned early, so the
				// counter is back at 0 once all have finished.
				Interlocked.Decrement(ref this.reconnectLisCounter);

				GenericLogger<TraceLogger>.RecordInfo(
					"LisAppManager.DoReconnectLis:finished, counter is {0}, lis is {1}, reconnectLisCounter is {2},reconnectRes is{3}.",
					counter,
					activeLis,
					this.reconnectLisCounter,
					reconnectRes);
			}
		}

		/// <summary>
		/// Shared by all threads running DoReconnectLis and changed only through Interlocked.
		/// </summary>
		private int reconnectLisCounter = 0;
	}
}
