/*
 * Routes requests from the analyzer to its attached instruments, and keeps the analyzer's
 * tube-order and rack-order lists. Per-instrument calls find an IVD by serial number, turn it into
 * a handle key with GetHandleKey, and forward the call to the data channel stored in
 * ivdsHandleDic. Order edits take SyncObj, read the TubeOrders or RackOrders list, change it and
 * assign it back through the property. Dispatch updates go to the control channel from
 * GetControlDeviceHandle, then run the tube dispatching steps in a fixed order. Many methods log
 * in finally blocks, so early returns and exceptions are logged too.
 */
namespace Quavito.Hematology.CoreDomains {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using Quavito.Hematology.CommonTypes;
	using Quavito.Hematology.ConfigService;
	using Quavito.Hematology.DataBaseService;
	using Quavito.Hematology.Libcommport;
	using Quavito.Hematology.Logger;
	using Quavito.Hematology.Utility;

	internal partial class Analyzer : EntityObjectRoot<string>, IAnalyzer {
		#region IAnalyzer Members

		/// <summary>
		/// The loop does not stop at the first match. If several IVDs share the serial number, res
		/// ends up holding the result from the last one that has a handle. With no match, or no
		/// handle, res stays ReasonResult.Empty.
		/// </summary>
		public ReasonResult UpdateLJSet(QCLJSetData data) {
			ReasonResult res = ReasonResult.Empty;
			try {
				foreach (var d in this.IVDs) {
					if (d.SerialNo == data.QCInstrumentInfo.SerialNo) {
						string handleKey = this.GetHandleKey(d);
						if (this.ivdsHandleDic.ContainsKey(handleKey)) {
							res = this.ivdsHandleDic[handleKey].UpdateQCLJSingalSet(data);
						}
					}
				}
				return res;
			}
			finally {
				// The finally block runs after the return, so a failed result is logged whichever
				// path produced it.
				if (!res.Result) {
					GenericLogger<TraceLogger>.RecordInfo("Analyzer.UpdateLJSet:fail, serialNo is {0}, result is {1}.", data.QCInstrumentInfo.SerialNo, res);
				}
			}
		}

		/// <summary>
		/// Unlike UpdateLJSet, this stops at the first IVD with the matching serial number. If that
		/// IVD has no handle, the loop breaks without trying other IVDs, and the method returns
		/// null.
		/// </summary>
		public DataTransNativeMethods.AckCorrectCrp? CorrectCrpResult(DataTransNativeMethods.CmdCorrectCrp cmd) {
			DataTransNativeMethods.AckCorrectCrp? res = null;
			bool result = false;
			try {
				foreach (var v in this.IVDs) {
					if (v.SerialNo == cmd.SerialNo) {
						string key = this.GetHandleKey(v);
						if (!this.ivdsHandleDic.ContainsKey(key)) {
							break;
						}
						res = this.ivdsHandleDic[key].CorrectCrpResult(cmd);
						break;
					}
				}
				// A null result covers three cases: no matching IVD, no handle, or a null reply
				// from the channel. All three are logged as failures.
				result = res != null;
				return res;
			}
			finally {
				if (result == false) {
					GenericLogger<TraceLogger>.RecordInfo("Analyzer.CorrectCrpResult:fail, serialNo is {0}, isSuccess is {1}.", cmd.SerialNo, result);
				}
			}
		}

		/// <summary>
		/// Every IVD that has a handle is synchronised, even after one fails. IVDs without a handle
		/// are skipped and do not count as failures, so with no handles at all the result is true.
		/// </summary>
		public bool SynchronizeTime() {
			bool res = true;
			try {
				// The lock here is on this, not on SyncObj, which the order methods use.
				lock (this) {
					foreach (var v in this.IVDs) {
						string key = this.GetHandleKey(v);
						if (this.ivdsHandleDic.ContainsKey(key)) {
							var getRes = this.ivdsHandleDic[key].SynchronizeTime();
							if (!getRes) {
								res = false;
								GenericLogger<TraceLogger>.RecordInfo("Analyzer.SynchronizeTime:fail, IP is {0}, Name is {1}", v.IP, v.Name);
							}
						}
					}
					return res;
				}
			}
			finally {
				if (res == false) {
					GenericLogger<TraceLogger>.RecordInfo("Analyzer.SynchronizeTime:fail.");
				}
			}
		}

		/// <summary>
		/// A null argument, or an ITube that is not a concrete Tube, is silently ignored.
		/// </summary>
		public void AddTubeBlockedActionPolicy(ITube tube, TubeBlockActionPolicy newPolicy) {
			if (newPolicy == null || tube == null) {
				return;
			}
			Tube concreteTube = tube as Tube;
			if (concreteTube == null) {
				return;
			}
			concreteTube.AddBlockedActionPolicy(newPolicy);
		}

		public void RemoveLimitPolicyOnManualRevise(ITube tube) {
			Tube concreteTube = tube as Tube;
			if (concreteTube == null) {
				return;
			}
			concreteTube.RemoveLimitPolicyOnManualRevise();
		}

		/// <summary>
		/// Drops every rack order that is not Manual and appends clones of list. For example,
		/// stored [Manual A, Default B] plus list [C] gives [A, clone of C]. Because clones are
		/// stored, later changes to the caller's objects do not reach them.
		/// </summary>
		public bool UpdateRackOrders(List<RackOrder> list) {
			if (list == null) {
				throw new ArgumentNullException("list");
			}
			var res = false;
			try {

				lock (this.SyncObj) {
					List<RackOrder> newList = this.RackOrders.Where(p => p.RackType == RackType.Manual).ToList();
					newList.AddRange(list.Select(o => (RackOrder)o.Clone()));
					this.RackOrders = newList;
				}
				// res only stays false if an exception is thrown, so the finally block logs only
				// in that case.
				res = true;
				return true;
			}
			finally {
				GenericLogger<TraceLogger>.RecordInfoIf(res == false, "Analyzer.UpdateRackOrders:fail, list is {0}.", list);
			}
		}

		/// <summary>
		/// The new order gets a fresh GUID identifier and the current time as CreateTime. Because
		/// AssignExceptStateAndId copies neither the state nor the id, the order keeps TubeOrder's
		/// initial state, whatever the input says.
		/// </summary>
		public ITubeOrder AddTubeOrder(TubeOrderData order) {
			if (order == null) {
				throw new ArgumentNullException("order");
			}
			lock (this.SyncObj) {
				TubeOrder tubeOrder = new TubeOrder(this, GuidCreator.NewGuid().ToString());
				tubeOrder.AssignExceptStateAndId(order);
				tubeOrder.CreateTime = DateTimeHelper.Now;
				// The list is edited and then handed back to the TubeOrders setter, so the change
				// is stored through the property.
				List<ITubeOrder> tubeOrders = this.TubeOrders;
				tubeOrders.Add(tubeOrder);
				this.TubeOrders = tubeOrders;
				return tubeOrder;
			}
		}

		/// <summary>
		/// Finds the order by Identifier and copies fields, leaving its state and id as they are.
		/// Returns false when no order matches or the order has already been analysed.
		/// </summary>
		public bool UpdateTubeOrder(TubeOrderData order) {
			if (order == null) {
				throw new ArgumentNullException("order");
			}
			lock (this.SyncObj) {
				var tubeOrders = this.TubeOrders;
				var tubeOrder = (TubeOrder)tubeOrders.FirstOrDefault(p => p.Identifier == order.Identifier);
				if (tubeOrder != null && tubeOrder.IsAnalysed == false) {
					tubeOrder.AssignExceptStateAndId(order);
					this.TubeOrders = tubeOrders;
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// The update only happens when the incoming state differs from the stored one. A call with
		/// the same state returns false even if other fields differ.
		/// </summary>
		public bool UpdateTubeOrderIncludeState(TubeOrderData order) {
			if (order == null) {
				throw new ArgumentNullException("order");
			}
			lock (this.SyncObj) {
				var tubeOrders = this.TubeOrders;
				var tubeOrder = (TubeOrder)tubeOrders.FirstOrDefault(p => p.Identifier == order.Identifier);
				if (tubeOrder != null && tubeOrder.TubeOrderState != order.TubeOrderState) {
					// Blank fields in the incoming data are filled from the stored order before
					// copying, so a partial update does not wipe them. Only DateTime.MinValue and
					// exactly string.Empty count as blank; a null is copied. Note that the
					// caller's order object is modified.
					if (order.CreateTime == DateTime.MinValue) {
						order.CreateTime = tubeOrder.CreateTime;
					}
					if (order.CreateUser == string.Empty) {
						order.CreateUser = tubeOrder.CreateUser;
					}
					if (order.PatientInfo.AnimalSpecies == string.Empty) {
						order.PatientInfo.AnimalSpecies = tubeOrder.PatientInfo.AnimalSpecies;
					}
					tubeOrder.AssignExceptId(order);
					this.TubeOrders = tubeOrders;
					// The put-in-use event is raised only when the order changes into Finished,
					// and it is raised while SyncObj is still held.
					if (order.TubeOrderState == TubeOrderState.Finished) {
						this.RaiseTubeOrderPutInUse(tubeOrder);
					}
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Only the first order with this id is removed.
		/// </summary>
		public bool DeleteTubeOrder(string id) {
			if (string.IsNullOrEmpty(id)) {
				throw new ArgumentNullException("id");
			}
			lock (this.SyncObj) {
				var tubeOrders = this.TubeOrders;
				var tubeOrder = tubeOrders.FirstOrDefault(p => p.Identifier == id);
				if (tubeOrder != null) {
					tubeOrders.Remove(tubeOrder);
					this.TubeOrders = tubeOrders;
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Keeps orders created from (StartTime − ReserveDays + 1 days), inclusive, up to EndTime,
		/// exclusive. For example, with ReserveDays 3 and StartTime at the start of day D, the
		/// cutoff is D−2, so orders from D−2, D−1 and D survive. The method always returns true.
		/// </summary>
		public bool DeleteNoWorkDayTubeOrder(WorkDay day) {
			lock (this.SyncObj) {
				var worklistConfig = ConfigProvider.ReadConfig<WorklistConfig>();
				DateTime dateTime = day.StartTime.AddDays(-worklistConfig.ReserveDays + 1);
				this.TubeOrders = this.TubeOrders.Where(p => p.CreateTime >= dateTime && p.CreateTime < day.EndTime).Select(p => p).ToList();
			}
			return true;
		}

		#endregion

		#region 以下为Analyzer领域的核心算法。

		/// <summary>
		/// Sends a dispatch-info update for a tube to the control device, then moves the tube and
		/// its related tubes according to the reply. realCmuAckInfo is filled by the inner
		/// overload.
		/// </summary>
		public AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo? UpdateTubeDispatchingInfo(WorkDay workDay, string sampleId, ItemType itemType, TestItems testItems, List<TubeBlockModesItem> addBlockModes, ITube tube, AutoExamChannelNativeMethods.ExamSource source, bool isManualUpdate, out AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo? realCmuAckInfo) {
			if (workDay == null) {
				throw new ArgumentNullException("workDay");
			}
			if (sampleId == null) {
				throw new ArgumentNullException("sampleId");
			}
			if (testItems == null) {
				throw new ArgumentNullException("testItems");
			}
			Tube concreteTube = tube as Tube;
			if (concreteTube == null) {
				throw new ArgumentNullException("tube");
			}
			Stopwatch sw = new Stopwatch();
			var handleNull = false;
			AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo? updateRes = null;
			realCmuAckInfo = null;
			AutoExamChannelNativeMethods.OperateError? error = null;
			List<Tube> relatedTubes = new List<Tube>();
			var result = false;
			try {
				sw.Start();
				IControlChannel controlCh = this.GetControlDeviceHandle();
				handleNull = controlCh == null;
				// When there is no control channel, the method returns null but marks result as
				// true, so this case is not logged as a failure.
				if (handleNull) {
					result = true;
					return null;
				}

				// Builds the native command from the sample id, item type, tube position, the
				// remaining test items as the analyze mode, and the device rerun policy.
				var sampleIdentifier = AutoExamChannelNativeMethods.SampleIdentifier.Empty;
				sampleIdentifier.SampleId = sampleId;
				sampleIdentifier.ItemType = NativeCommportConvertor.ToNativeItemType(itemType);
				var tubeInfo = AutoExamChannelNativeMethods.CommonTubeInfo.Empty;
				tubeInfo.Id = sampleIdentifier;
				tubeInfo.Pos = NativeCommportConvertor.ToNativeCommonPosition(tube.Position);
				var dispatchingInfo = AutoExamChannelNativeMethods.TubeDispatchingInfo.Empty;
				dispatchingInfo.TubeInfo = tubeInfo;
				dispatchingInfo.AnalyzeMode = NativeCommportConvertor.ToNativeAnalyzeMode(testItems.RemainTestItemsString);
				dispatchingInfo.RerunInstrument = NativeAutoExamConvertor.ToNativePolicy(testItems.DevicePolicy);
				var cmd = AutoExamChannelNativeMethods.CmdUpdateTubeDispatchingInfo.Empty;
				cmd.DispatchingInfo = dispatchingInfo;
				cmd.Source = source;

				relatedTubes = this.FindTube(workDay, sampleId, itemType);
				var isSuccess = false;
				lock (concreteTube.ToDoItemsLock) {
					updateRes = this.UpdateTubeDispatchingInfo(cmd, controlCh, out realCmuAckInfo);
					error = updateRes.HasValue ? (AutoExamChannelNativeMethods.OperateError?)updateRes.Value.Error : null;
					isSuccess = ReviseTestItemsResultHelper.IsSuccess(error);
					if (isSuccess) {
						this.DispatchTubeWhenUpdateModePhase1(concreteTube, testItems, relatedTubes);
					}
					concreteTube.ExecuteBlockToDoItems(addBlockModes, isManualUpdate);
				}
				// Phase 2 runs only after the to-do lock has been released.
				if (isSuccess) {
					this.DispatchTubeWhenUpdateModePhase2(concreteTube);
				}

				// Any non-default source means counting must be aborted for every related tube
				// found for this sample.
				var needAbortCounting = cmd.Source != default(AutoExamChannelNativeMethods.ExamSource);
				if (isSuccess && needAbortCounting) {
					relatedTubes.ForEach(t => this.DispatchTubeWhenAbortCounting(t, testItems));
				}

				// The unmount check reads realCmuAckInfo, not updateRes, and runs whether or not
				// the update succeeded.
				var isUnloaded = realCmuAckInfo.HasValue && realCmuAckInfo.Value.Error == AutoExamChannelNativeMethods.OperateError.OPERATEERROR_UNMOUNT;
				if (isUnloaded) {
					this.DispatchTubeWhenUnload(concreteTube);
				}
				// result only reports that a reply came back. An error inside the reply still
				// counts as true here.
				result = updateRes.HasValue;
				return updateRes;
			}
			finally {
				sw.Stop();
				// The log is written when the call failed or took at least LongTimeThreshold
				// milliseconds.
				var isLongTime = sw.ElapsedMilliseconds >= LongTimeThreshold;
				GenericLogger<TraceLogger>.RecordInfoIf(!result || isLongTime, "Analyzer.UpdateTubeDispatchingInfo:fail or unexpected., workDay is {0}, sampleId is {1}, itemType is {2}, testItems is {3}, tube is {4}, source is {5}, isHandleNull is {6}, updateRes is {7}, error is {8}, relatedTubes is {9}, sw is {10}.", workDay, sampleId, itemType, testItems, tube, source, handleNull, updateRes, error, string.Join("+", relatedTubes), sw.ElapsedMilliseconds);
			}
		}

		/// <summary>
		/// The reexam type first has to be supported by the analyzer; any type other than Auto or
		/// Manual returns false. After that, the check is the same as CanRun.
		/// </summary>
		public bool CanRerun(AnalyzeModeGroup group, ReexamType reexamType) {
			switch (reexamType) {
				case ReexamType.Auto:
					if (!this.SupportAutoReexam) {
						return false;
					}
					break;
				case ReexamType.Manual:
					if (!this.SupportManualReexam) {
						return false;
					}
					break;
				default:
					return false;
			}
			lock (this) {
				return group != AnalyzeModeGroup.None && this.ivds.Count(i => i.IsSupportAnalyzeModeGroup(group)) > 0;
			}
		}

		/// <summary>
		/// AnalyzeModeGroup.None is never runnable. Otherwise the result is true if at least one
		/// IVD supports the group.
		/// </summary>
		public bool CanRun(AnalyzeModeGroup group) {
			lock (this) {
				return group != AnalyzeModeGroup.None && this.ivds.Count(i => i.IsSupportAnalyzeModeGroup(group)) > 0;
			}
		}

		/// <summary>
		/// oriResolvedState is set to Resolved before any check, so callers get Resolved whenever
		/// false is returned. A tube that belongs to another analyzer is refused and logged.
		/// </summary>
		public bool Resolve(ITube tube, out ResolvedState oriResolvedState, ResolvedState state) {
			oriResolvedState = ResolvedState.Resolved;
			if (tube == null) {
				return false;
			}
			lock (this.SyncObj) {
				Tube concreteTube = tube as Tube;
				if (!object.ReferenceEquals(concreteTube.Analyzer, this)) {
					GenericLogger<TraceLogger>.RecordInfo("Analyzer.Resolve:analyzer is not equal analyzer is {0},tube is {1}", this, tube);
					return false;
				}
				concreteTube.Resolve(out oriResolvedState, state);
				return true;
			}
		}

		/// <summary>
		/// Defers to the control device, and returns false when there is none.
		/// </summary>
		public bool HasRackCacheBlock(ITube tube) {
			if (tube == null) {
				return false;
			}
			lock (this.SyncObj) {
				ControlDevice cd = this.controlDevice;
				if (cd != null) {
					return cd.HasRackCacheBlock(tube);
				}
				return false;
			}
		}
		#endregion

		#region ///////Semi-auto

		/// <summary>
		/// Returns the serial numbers that a data channel reports as active but that are missing
		/// from the IVDs list.
		/// </summary>
		public IList<string> QueryUnknownIvds() {
			Dictionary<string, IDataChannel> ivdsHandleDic;
			List<string> ivdsNotOnline = new List<string>();

			var ivds = this.IVDs;
			lock (this.SyncObj) {
				// Copy for thread-safe without lock into long time method.
				ivdsHandleDic = this.ivdsHandleDic.ToDictionary(d => d.Key, d => d.Value);
			}

			if (ivdsHandleDic != null && ivds != null) {
				foreach (var k in ivdsHandleDic.Keys) {
					var list = ivdsHandleDic[k].ActiveIvds;
					ivdsNotOnline.AddRange(list.Where(s => !ivds.Exists(i => i.SerialNo == s)));
				}
			}
			// Distinct removes serial numbers that more than one channel reports.
			return ivdsNotOnline.Distinct().ToList();
		}

		// if not success, return false.
		public bool SendSpecialCarrierOrderNotify(AutoExamChannelNativeMethods.EvtSyncSpecialCarrierOrder order) {
			// handleNull is kept outside the try block so the finally log can report it.
			var handleNull = false;
			var notifyRes = false;
			var result = false;
			try {
				IControlChannel controlCh = this.GetControlDeviceHandle();
				handleNull = controlCh == null;

				// With no control channel, false is returned but result is true, so the log shows
				// that there was no channel rather than a failed notify. The finally block logs on
				// every path.
				if (handleNull) {
					result = true;
					return false;
				}

				notifyRes = controlCh.NotifySyncSpecialCarrierOrders(order);
				result = notifyRes;
				return result;
			}
			finally {
				GenericLogger<TraceLogger>.RecordInfo("Analyzer.SendSpecialCarrierOrderNotify:finished, order is {0}, isHandleNull is {1}, notifyRes is {2}, isSuccess is {3}.", order, handleNull, notifyRes, result);
			}
		}

		/// <summary>
		/// Matches a Manual rack order whose Code equals rack.Classify. It also matches a general
		/// rack whose number falls within the inclusive range of a Default re-exam rack order.
		/// Since &amp;&amp; binds tighter than ||, these are the two alternatives. For example, a
		/// range of 100–199 matches general rack number 150.
		/// </summary>
		public bool IsSpecialCarrierOrder(RackCode rack) {
			if (rack == null) {
				return false;
			}

			bool res = false;
			lock (this.SyncObj) {
				res = rackOrders.Exists(t => 
					t.RackType == RackType.Manual && t.Code == rack.Classify ||
					rack.IsGeneral && t.RackType == RackType.Default && t.IsReexamRack && t.StartRange <= rack.Number && rack.Number <= t.EndRange
				);
			}
			return res;
		}

		#endregion

		#region Core Business Functions
		/// <summary>
		/// check the smear result with source xml.
		/// </summary>
		internal bool ConfirmSmearResult(IDataChannel dataChanelHandle, AnalyzerSmearResult analyzerSmearResult, string innerID) {
			// Throws on a null channel or a null result. innerID is passed on unchecked. The
			// finally block always logs; if the channel throws, the log shows isSuccess as false.
			if (dataChanelHandle == null) {
				throw new ArgumentNullException("dataChanelHandle");
			}
			
			if (analyzerSmearResult == null) {
				throw new ArgumentNullException("analyzerSmearResult");
			}
			bool isSuccess = false;
			try {
				isSuccess = dataChanelHandle.DataCenterConfirmSmearResult(analyzerSmearResult, innerID);
				return isSuccess;

			}
			finally {
				GenericLogger<TraceLogger>.RecordInfo("Analyzer.ConfirmSmearResult:isSuccess is {0}, instrumentSerialNo is {1}, sampelID is {2}, createTime is {3}, innerID is {4}"
					, isSuccess, analyzerSmearResult.AnalyzeInfo.InstrumentSerialNo, analyzerSmearResult.SampleInfo.SampleID,  analyzerSmearResult.SampleInfo.CreateTime, innerID);
			}
		}

		/// <summary>
		/// check the crp result with source xml.
		/// </summary>
		internal bool ConfirmCRPResult(IDataChannel dataChanelHandle, AnalyzerCrpResult analyzerCRPResult, string innerID) {
			// Same pattern as ConfirmSmearResult, with the CRP result's instrument serial number,
			// sample id and create time in the log.
			if (dataChanelHandle == null) {
				throw new ArgumentNullException("dataChanelHandle");
			}

			if (analyzerCRPResult == null) {
				throw new ArgumentNullException("analyzerCRPResult");
			}

			bool isSuccess = false;
			try {
				isSuccess = dataChanelHandle.DataCenterConfirmCRPResult(analyzerCRPResult, innerID);
				return isSuccess;

			}
			finally {
				GenericLogger<TraceLogger>.RecordInfo("Analyzer.ConfirmCRPResult:isSuccess is {0}, instrumentSerialNo is {1}, sampelID is {2}, createTime is {3}, innerID is {4}"
					, isSuccess, analyzerCRPResult.AnalyzeInfo.InstrumentSerialNo, analyzerCRPResult.SampleInfo.SampleID, analyzerCRPResult.SampleInfo.CreateTime, innerID);
			}
		}
		/// <summary>
		/// check the ctr result with source xml.
		/// </summary>
		internal bool ConfirmCtrResult(IDataChannel dataChanelHandle, object analyzerResult, string innerID) {
			// Accepts any object as the result and logs it through ToString, because there are no
			// typed fields to log.
			if (dataChanelHandle == null) {
				throw new ArgumentNullException("dataChanelHandle");
			}

			if (analyzerResult == null) {
				throw new ArgumentNullException("analyzerResult");
			}

			bool isSuccess = false;
			try {
				isSuccess = dataChanelHandle.DataCenterConfirmCtrResult(analyzerResult, innerID);
				return isSuccess;

			}
			finally {
				GenericLogger<TraceLogger>.RecordInfo("Analyzer.ConfirmCtrResult:isSuccess is {0}, analyzerResult is {1}, innerID is {2}"
					, isSuccess, analyzerResult.ToString(),innerID);
			}
		}

		#endregion
	}
}
