/*
 * Adapts the abstract instrument-side operations of IvdHandle to the FormerDataTransNativeMethods
 * entry points. Most overrides forward their handle and ref structures unchanged and return the
 * native result as is. The two A1c overrides return 0 without any native call. A handle comes from
 * IVDServerOpen, is passed to the transfer, query and notify calls, and is released through
 * IVDServerClose.
 */
using Quavito.Hematology.Libcommport;
using System;

namespace Quavito.Hematology.Libcommport
{
	public class FormerIvdHandle : IvdHandle
	{
		/// <summary>
		/// The args array is never read, because the native open takes no parameters, so any
		/// connection settings the base class passes in are dropped here.
		/// </summary>
		protected override IntPtr IVDServerOpen(object[] args)
		{
			return FormerDataTransNativeMethods.IVDServerOpen();
		}

		/// <summary>
		/// Expects a handle obtained from IVDServerOpen on this same class, since it goes straight
		/// to the matching native close.
		/// </summary>
		protected override void IVDServerClose(IntPtr handle)
		{
			FormerDataTransNativeMethods.IVDServerClose(handle);
		}

		protected override void IVDServerWakeDataCenterEvt(IntPtr handle)
		{
			FormerDataTransNativeMethods.IVDServerWakeDataCenterEvt(handle);
		}

		/// <summary>
		/// The ref parameter hands native code the caller's own struct, so any field the native
		/// side writes is visible to the caller after return.
		/// </summary>
		protected override int IvdTransferCountResult(IntPtr handle, ref DataTransNativeMethods.EvtBloodCtr ctr)
		{
			return FormerDataTransNativeMethods.IvdTransferCountResult(handle, ref ctr);
		}

		/// <summary>
		/// The async query reports its immediate outcome through the common ack, unlike
		/// IvdQueryWorklist, whose ack carries the worksheet reply type.
		/// </summary>
		protected override int IvdAsyncQueryWorklist(IntPtr handle, ref DataTransNativeMethods.CmdAsyncQueryworksheet cmd, ref CommportGenericNativeDefine.AckCommon ack)
		{
			return FormerDataTransNativeMethods.IvdAsyncQueryWorklist(handle, ref cmd, ref ack);
		}

		protected override int IvdQueryWorklist(IntPtr handle, ref DataTransNativeMethods.CmdQueryworksheet cmd, ref DataTransNativeMethods.AckQueryworksheet ack)
		{
			return FormerDataTransNativeMethods.IvdQueryWorklist(handle, ref cmd, ref ack);
		}

		protected override int IvdQueryCommonWorklist(IntPtr handle, ref DataTransNativeMethods.CmdCommonQueryworksheet cmd, ref DataTransNativeMethods.AckCommonQueryworksheet ack)
		{
			return FormerDataTransNativeMethods.IvdQueryCommonWorklist(handle, ref cmd, ref ack);
		}

		protected override int IvdNotifySampleStartCounting(IntPtr handle, ref DataTransNativeMethods.EvtNotifyStartcounting evt)
		{
			return FormerDataTransNativeMethods.IvdNotifySampleStartCounting(handle, ref evt);
		}

		protected override int IvdNotifyCommonStartCounting(IntPtr handle, ref DataTransNativeMethods.EvtCommonStartcounting evt)
		{
			return FormerDataTransNativeMethods.IvdNotifyCommonStartCounting(handle, ref evt);
		}

		protected override int IvdTransferCommonCountResult(IntPtr handle, ref DataTransNativeMethods.EvtCommonCtr ctr)
		{
			return FormerDataTransNativeMethods.IvdTransferCommonCountResult(handle, ref ctr);
		}

		protected override int IvdReplyUpdateQCSingleSetRequest(IntPtr handle, ref CommportGenericNativeDefine.AckCommon ack)
		{
			return FormerDataTransNativeMethods.IvdReplyUpdateQCSingleSetRequest(handle, ref ack);
		}

		protected override int IvdReplyUpdateCommonQCSet(IntPtr handle, ref DataTransNativeMethods.AckSetCommonQcLjSingleFile ack)
		{
			return FormerDataTransNativeMethods.IvdReplyUpdateCommonQCSet(handle, ref ack);
		}

		protected override int IvdReplyCorrectCrpResultRequest(IntPtr handle, ref DataTransNativeMethods.AckCorrectCrp ack)
		{
			return FormerDataTransNativeMethods.IvdReplyCorrectCrpResultRequest(handle, ref ack);
		}

		protected override int IvdTransferCurrentUnitinfos(IntPtr handle, ref DataTransNativeMethods.EvtCurrentUnitinfo units)
		{
			return FormerDataTransNativeMethods.IvdTransferCurrentUnitinfos(handle, ref units);
		}

		protected override int IvdTransferQCResult(IntPtr handle, ref DataTransNativeMethods.EvtBloodQcr qcr)
		{
			return FormerDataTransNativeMethods.IvdTransferQCResult(handle, ref qcr);
		}

		protected override int IvdTransferCrpQcResult(IntPtr handle, ref DataTransNativeMethods.EvtQcCrpr qcr)
		{
			return FormerDataTransNativeMethods.IvdTransferCrpQcResult(handle, ref qcr);
		}

		protected override int IvdTransferCommonQcResult(IntPtr handle, ref DataTransNativeMethods.EvtCommonQcr qcr)
		{
			return FormerDataTransNativeMethods.IvdTransferCommonQcResult(handle, ref qcr);
		}

		/// <summary>
		/// Returns 0 without reading ctr or calling the native library, so A1c results never leave
		/// through this handle.
		/// </summary>
		protected override int IvdTransferA1cResult(IntPtr handle, ref DataTransNativeMethods.EvtA1cCtr ctr)
		{
			return 0;
		}

		/// <summary>
		/// Like the A1c result override, it returns 0 with no native call, and capability is left
		/// untouched.
		/// </summary>
		protected override int IvdTransferA1cCapability(IntPtr handle, ref DataTransNativeMethods.EvtA1cIvdCapability capability)
		{
			return 0;
		}

		protected override int IvdQueryParamResult(IntPtr handle, ref DataTransNativeMethods.CmdQueryparamresult cmd, ref DataTransNativeMethods.AckQueryparam ack)
		{
			return FormerDataTransNativeMethods.IvdQueryParamResult(handle, ref cmd, ref ack);
		}

		protected override int IvdTransferSmearResult(IntPtr handle, ref DataTransNativeMethods.EvtSmearResult result)
		{
			return FormerDataTransNativeMethods.IvdTransferSmearResult(handle, ref result);
		}

		protected override int IvdTransferCrpResult(IntPtr handle, ref DataTransNativeMethods.CtrCRP result)
		{
			return FormerDataTransNativeMethods.IvdTransferCrpResult(handle, ref result);
		}

		/// <summary>
		/// Returns the native notify pointer unchanged; the release override below passes such a
		/// pointer back to the same native library.
		/// </summary>
		protected override IntPtr IVDServerGetDataCenterNotify(IntPtr handle)
		{
			return FormerDataTransNativeMethods.IVDServerGetDataCenterNotify(handle);
		}

		/// <summary>
		/// Hands the pointer back to native code instead of freeing it in managed code, so the
		/// library that allocated the notify block also releases it.
		/// </summary>
		protected override void IVDServerReleaseDataCenterEvtNotify(IntPtr notifyptr)
		{
			FormerDataTransNativeMethods.IVDServerReleaseDataCenterEvtNotify(notifyptr);
		}
	}
}
