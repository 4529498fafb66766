/*
 * Resolves scanned barcodes, rack codes and tube positions into rack orders, tube orders and tubes
 * for this analyzer, then dispatches those tubes and tells listeners through the tubeDispatched,
 * rackCacheDispatched and tubeOrderStateChanged events. The order lookups read the shared
 * rackOrders and tubeOrders lists under SyncObj. The scan path runs from OnQueryWorkSheet to
 * DispatchTubeWhenScaning or DispatchTubeWhenScanningByPosition, which prepare a tube, then start
 * its first round or relate a sample, then raise a Scan event. SyncTubeDispatchingInfo and
 * QueryDispatchingInfo build native dispatching structures from a tube's remaining test items for
 * the control channel. Most methods keep local debug variables and log them in a finally block,
 * some only when the call fails.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 分析仪
    /// </summary>
    internal partial class Analyzer : EntityObjectRoot<string>, IAnalyzer
    {
        #region IAnalyzer Members

        /// <summary>
        /// 根据特征ID查询可用的管子。
        /// </summary>
        /// <param name="day">工作日</param>
        /// <param name="sampleID">条码</param>
        /// <param name="rackCode">架子条码</param>
        /// <param name="tubeNO">试管位号,<see langword="null"/>表示试管位号无效(比如试管无架子并且无扫描特殊条码设置孔号)。</param>
        /// <returns>结果</returns>
        public OrderResult QueryUsableOrder(WorkDay day, string sampleID, string rackCode, int? tubeNO)
        {
            #region 检查参数
            if (day == null)
            {
                throw new ArgumentNullException("day");
            }

            // A null or an empty sampleID both throw ArgumentNullException.
            if (string.IsNullOrEmpty(sampleID))
            {
                throw new ArgumentNullException("sampleID");
            }

            // Only null is rejected here; an empty rack code still goes on to
            // RackCode.FromRackCode.
            if (rackCode == null)
            {
                throw new ArgumentNullException("rackCode");
            }

            // The later checks treat a null rack as an unrecognised rack code, so both rack-order
            // lookups are skipped and only the tube order can match.
            RackCode rack = RackCode.FromRackCode(rackCode);
            #endregion

            // SyncObj guards rackOrders and the tube order lookup, so the three priority checks
            // see one consistent state.
            lock (SyncObj)
            {
                OrderResult result = new OrderResult();
                // The tube order is looked up before any rack check so that it can come back
                // together with a screening rack order in priority 1.
                ITubeOrder to = this.FilterTubeOrder(sampleID, rack, tubeNO, day);
                RackOrder ro = null;

                // 优先级1：查询筛选架
                if (rack != null)
                {
                    // Two match forms: a Manual rack order whose Code equals the rack's Classify,
                    // or, for a general rack, a Default reexam rack order whose inclusive range
                    // holds the rack number. For example, StartRange 10 and EndRange 20 match rack
                    // numbers 10 through 20.
                    ro = this.rackOrders.FirstOrDefault(p => (p.RackType == RackType.Manual //检查柜

                        && p.Code == rack.Classify)

                        || (rack.IsGeneral && p.RackType == RackType.Default //待处理区
                           && p.IsReexamRack //筛选架

                           && p.StartRange <= rack.Number && rack.Number <= p.EndRange));

                    if (ro != null)
                    {
                        // The result carries the outcome of Clone rather than the entry held in
                        // rackOrders.
                        result.RackOrder = (RackOrder)ro.Clone();
                        result.TubeOrder = to;
                        return result;
                    }
                }

                // 优先级2：查询管子
                if (to != null)
                {
                    // Reached only when no priority-1 rack matched, so RackOrder stays null and
                    // only the tube order is returned.
                    result.TubeOrder = to;
                    return result;
                }

                // 优先级3：查询待处理区
                if (rack != null && rack.IsGeneral)
                {
                    // Uses the same inclusive range test as priority 1 but only for non-reexam
                    // Default racks; no tube order exists on this path, because priority 2 would
                    // already have returned.
                    ro = this.rackOrders.FirstOrDefault(p => p.RackType == RackType.Default //待处理区
                        && !p.IsReexamRack //筛选架
                        && p.StartRange <= rack.Number && rack.Number <= p.EndRange);

                    if (ro != null)
                    {
                        result.RackOrder = (RackOrder)ro.Clone();
                        return result;
                    }
                }

                #region 调试信息
                // Returns null, not an empty OrderResult, so callers must check for null before
                // reading RackOrder or TubeOrder.
                GenericLogger<TraceLogger>.RecordInfo(
                    "Analyzer.QueryRackOrder:No Recognition rackCode is {0}.", rackCode);
                #endregion

                // 3, 无指定数据
                return null;
            }
        }

        /// <summary>
        /// 根据试管位查询管子。
        /// </summary>
        /// <param name="day">工作日。</param>
        /// <param name="tubePosition">试管位。</param>
        /// <returns>试管，如果没有查到则为<c>null</c>。</returns>
        /// <remarks>
        /// <para>从待处理管列表中随机找一个符合条件的试管.</para>
        /// </remarks>
        public ITubeOrder QueryTubeOrderByPosition(WorkDay day, TubePosition tubePosition)
        {
            #region 检查参数
            if (day == null)
            {
                throw new ArgumentNullException("day");
            }

            if (tubePosition == null)
            {
                throw new ArgumentNullException("tubePosition");
            }
            #endregion

            // 调试变量
            ITubeOrder possibleTubeOrder = null;
            // These locals exist only for the failure log in the finally block.
            bool isAnalyzed = false;
            DateTime orderCreateTime = DateTime.MinValue;
            ITubeOrder tubeOrderFound = null;
            bool isSucceed = false;

            #region 调试信息
            try
            #endregion
            {
                // Both RackID and TubeID must be present. If either is null the method returns
                // null but marks success, so nothing is logged.
                int? rackNumber = tubePosition.RackID;
                int? tubeNumber = tubePosition.TubeID;
                bool foundCondition = (rackNumber != null && tubeNumber != null);

                if (!foundCondition) {
                    isSucceed = true;
                    return null;
                }
                
                lock (SyncObj)
                {
                    // The first order in list order that matches the position, is not analysed and
                    // passes IsTubeOrderUpToDate is returned. Matching orders that fail those
                    // tests are skipped, and only the last such candidate shows up in the log.
                    foreach (ITubeOrder tubeOrder in tubeOrders)
                    {
                        int? rackNo = tubeOrder.RackNO;
                        int? tubeNo = tubeOrder.TubeNO;

                        //比较架子区号
                        if (foundCondition 

                            // 比较架子号 及 比较試管位号
                            && rackNumber == rackNo && tubeNumber == tubeNo)
                        {
                            // 记录调试信息
                            possibleTubeOrder = tubeOrder;
                            isAnalyzed = tubeOrder.IsAnalysed;
                            orderCreateTime = tubeOrder.CreateTime;
                            bool tubeExpired = !IsTubeOrderUpToDate(day, orderCreateTime);

                            // 条件: 未分析并且在今天或昨天创建
                            if (!isAnalyzed && !tubeExpired)
                            {
                                tubeOrderFound = tubeOrder;
                                break;
                            }
                        }
                    }
                }

                // No match leaves tubeOrderFound null, so isSucceed is false and the finally block
                // logs the last candidate seen.
                isSucceed = tubeOrderFound != null;
                return tubeOrderFound;
            }
            #region 调试信息
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSucceed, 
                    "Analyzer.QueryTubeOrderByPosition:fail, "
                    + "day is {0}, tubePosition is {1}, "
                    + "posibility is {2}, isAnalyzed is {3}, orderCreateTime is {4}, "
                    + "found is {5}.",
                    day, tubePosition,
                    possibleTubeOrder, isAnalyzed, orderCreateTime, tubeOrderFound);
            }
            #endregion
        }

        /// <summary>
        /// Only BloodRoutine results are normalised, one parameter at a time through
        /// UnitConvertor.NormalizeParam. A null list returns at once and a result with null
        /// Parameters is skipped.
        /// </summary>
        internal static void NormalizeParameterResults(IList<AnalyzerResultBase> results)
        {
            if (results == null)
            {
                return;
            }

            IEnumerable<AnalyzerResultBase> rs = results.Where(r => r.TestType == TestType.BloodRoutine);
            foreach (AnalyzerResultBase r in rs)
            {
                Parameters items = r.Parameters;
                if (items == null)
                {
                    continue;
                }

                items.ForEach(p => UnitConvertor.NormalizeParam(p));
            }
        }
        #endregion
        #region 内部/私有函数
        /// <summary>
        /// 经由内部接口下发开始采样的指令，并返回下发结果。
        /// </summary>
        /// <param name="sampleId">样本条码。</param>
        /// <param name="tube">试管对象。</param>
        /// <param name="itemType">项目类型。</param>
        /// <param name="testItems">试管遗留测试项目。</param>
        /// <returns>下发结果对象；如果下发成功则返回状态对象，如果下发失败则返回空。</returns>
        internal AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo? SyncTubeDispatchingInfo(
            string sampleId, ItemType itemType, Tube tube, out TestItems testItems)
        {
            #region 检查参数
            if (sampleId == null)
            {
                throw new ArgumentNullException("sampleId");
            }

            if (tube == null)
            {
                throw new ArgumentNullException("tube");
            }
            #endregion

            #region 调试信息
            // The stopwatch times the whole exchange with the control channel for the log that
            // always runs in the finally block.
            Stopwatch sw = new Stopwatch();
            bool isHandleNull = false;
            AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo? updateRes = null;
            AutoExamChannelNativeMethods.OperateError? error = null;
            bool isSuccess = false;
            #endregion

            // The out parameter has to be assigned before any return, including the early return
            // when there is no control handle.
            testItems = null;

            #region 调试信息
            try
            #endregion
            {
                sw.Start();
                IControlChannel handle = this.GetControlDeviceHandle();
                isHandleNull = handle == null;
                // With no control channel the method returns null, which callers cannot tell apart
                // from a failed update except through the log.
                if (handle == null)
                {
                    isSuccess = true;
                    return null;
                }

                testItems = tube.ToDoItems;

                // Id
                AutoExamChannelNativeMethods.SampleIdentifier id = AutoExamChannelNativeMethods.SampleIdentifier.Empty;
                id.SampleId = sampleId;
                id.ItemType = NativeCommportConvertor.ToNativeItemType(itemType);

                // Info
                AutoExamChannelNativeMethods.CommonTubeInfo info = AutoExamChannelNativeMethods.CommonTubeInfo.Empty;
                info.Id = id;
                info.Pos = NativeCommportConvertor.ToNativeCommonPosition(tube.Position);

                // DispatchingInfo
                AutoExamChannelNativeMethods.TubeDispatchingInfo dinfo = AutoExamChannelNativeMethods.TubeDispatchingInfo.Empty;
                dinfo.TubeInfo = info;
                // The analyze mode comes from the remaining test items string and the rerun
                // instrument from the device policy, the same mapping that QueryDispatchingInfo
                // uses.
                dinfo.AnalyzeMode = NativeCommportConvertor.ToNativeAnalyzeMode(testItems.RemainTestItemsString);
                dinfo.RerunInstrument = NativeAutoExamConvertor.ToNativePolicy(testItems.DevicePolicy);

                // Protocol
                AutoExamChannelNativeMethods.CmdUpdateTubeDispatchingInfo command = AutoExamChannelNativeMethods.CmdUpdateTubeDispatchingInfo.Empty;
                command.DispatchingInfo = dinfo;
                // Commands sent from here are always marked with the automatic exam source.
                command.Source = AutoExamChannelNativeMethods.ExamSource.EXAMSOURCE_AUTO;

                // Update
                this.UpdateTubeDispatchingInfo(command, handle, out updateRes);
                error = updateRes == null ? (AutoExamChannelNativeMethods.OperateError?)null : updateRes.Value.Error;
                // A mode limit error makes the tube go through DispatchTubeWhenUnload, yet the
                // acknowledgement is still returned to the caller.
                if (error != null && error.Value == AutoExamChannelNativeMethods.OperateError.OPERATEERROR_MODE_LIMIT)
                {
                    this.DispatchTubeWhenUnload(tube);
                }

                isSuccess = updateRes != null;
                return updateRes;
            }
            #region 调试信息
            finally
            {
                sw.Stop();
                GenericLogger<TraceLogger>.RecordInfo(
                    "Analyzer.SyncTubeDispatchingInfo:finished, "
                    + "sampleId is {0}, itemType is {1}, tube is {2}, "
                    + "testItems is {3}, sw is {4}, isHandleNull is {5}, updateRes is {6}, error is {7}, "
                    + "isSuccess is {8}.",
                    sampleId, itemType, tube,
                    testItems, sw.ElapsedMilliseconds, isHandleNull, updateRes, error,
                    isSuccess);
            }
            #endregion
        }

        /// <summary>
        /// Answers a device request for a position by finding the tube there and building
        /// dispatching info from its remaining items; the incoming info is passed back unchanged as
        /// TubeInfo.
        /// </summary>
        internal AutoExamChannelNativeMethods.TubeDispatchingInfo QueryDispatchingInfo(
            AutoExamChannelNativeMethods.CommonTubeInfo info)
        {
            #region 调试变量
            TubePosition position = null;
            Tube tube = null;
            #endregion

            #region 调试信息
            try
            #endregion
            {
                CommportGenericNativeDefine.CommonTubePosition nativePosition = info.Pos;
                position = NativeCommportConvertor.ToPosition(nativePosition);
                tube = this.FindTubeInternal(position);

                // With no tube or no to-do items, the analyze mode is built from an empty string
                // and the policy from -1 cast to RerunDevicePolicy.
                TestItems tmpItems = tube == null ? null : tube.ToDoItems;
                string remainItemsString = tmpItems == null ? string.Empty : tmpItems.RemainTestItemsString;
                RerunDevicePolicy rerunDevicePolicy = tmpItems == null ? (RerunDevicePolicy)(-1) : tmpItems.DevicePolicy;

                AutoExamChannelNativeMethods.TubeDispatchingInfo dinfo = AutoExamChannelNativeMethods.
                    TubeDispatchingInfo.Empty;
                dinfo.TubeInfo = info;
                dinfo.AnalyzeMode = NativeCommportConvertor.ToNativeAnalyzeMode(remainItemsString);
                dinfo.RerunInstrument = NativeAutoExamConvertor.ToNativePolicy(rerunDevicePolicy);
                return dinfo;
            }
            #region 调试信息
            finally
            {
                // Runs on every call, whether it succeeds or throws, and records the position and
                // tube that were resolved.
                GenericLogger<TraceLogger>.RecordInfo(
                    "Analyzer.DispatchingInfo:finished, "
                    + "info is {0}, position is {1}, tube is {2}.",
                    info, position, tube);
            }
            #endregion
        }

        /// <summary>
        /// Relates the sample with TubeType.Normal and raises rackCacheDispatched only when the
        /// relation succeeds; a failure is logged.
        /// </summary>
        internal bool ChangeRelateSampleToTube(ITubeBasicAccess sample, Tube tube)
        {
            #region 检查参数
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            if (tube == null)
            {
                throw new ArgumentNullException("tube");
            }
            #endregion

            #region 调试信息
            bool relateRes = false;
            bool isSuccess = false;
            try
            {
            #endregion

                relateRes = tube.RelateSampleToTube(sample, TubeType.Normal);

                // 通知试管状态改变
                isSuccess = relateRes;
                if (relateRes && this.rackCacheDispatched != null)
                {
                    DelegateHelper.RaiseEvent(this.rackCacheDispatched, this);
                }

                return isSuccess;
            #region 调试信息
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,
                    "Analyzer.ChangeRelateSampleToTube:fail, "
                    + "sample is {0}, tube is {1}, relateRes is {2}.",
                    sample, tube, relateRes);
            }
            #endregion
        }

        /// <summary>
        /// 一般用来判断扫描架上改变试管的行为是否合理。
        /// </summary>
        /// <param name="handle">控制通道对象</param>
        /// <returns>如果传入的控制通道对象有效，则为true</returns>
        internal bool IsActiveAutoExamHandle(IControlChannel handle)
        {
            // isSuccess here is the lock-taken flag, so Monitor.Exit runs only when Enter really
            // took the lock.
            bool isSuccess = false;
            try
            {
                // The lock is taken on the Analyzer instance itself, not on SyncObj.
                Monitor.Enter(this, ref isSuccess);
                // The handle counts as active only while it equals the analyzer's current
                // controlDeviceHandle.
                bool isActive = this.controlDeviceHandle == handle;
                return isActive;
            }
            finally
            {
                if (isSuccess)
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// 将试管与样本关联在一起。
        /// </summary>
        /// <param name="tube">试管。</param>
        /// <param name="sample">样本。</param>
        /// <param name="unexpectedDispatching">是否为意外改变试管状态-即未按照一般流程分配试管。</param>
        /// <param name="todoTestItems">试管未做项目。</param>
        /// <param name="skipAnalyze">指定试足否跳过分析，为true时表示分析类型为“结果已上传”。</param>
        /// <param name="tubeType">试管类型</param>
        /// <returns>如果成功则为true。</returns>
        internal bool RelateSampleToTubeInternal(Tube tube, ITubeBasicAccess sample, 
            bool unexpectedDispatching, TestItems todoTestItems, bool skipAnalyze, TubeType tubeType)
        {
            #region 检查参数
            if (tube == null)
            {
                throw new ArgumentNullException("tube");
            }

            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            if (todoTestItems == null)
            {
                throw new ArgumentNullException("todoTestItems");
            }
            #endregion

            #region 调试信息
            WorkDay day = null;
            bool isTubeValid = false;
            bool isSuccess = false;
            try
            {
            #endregion

                SampleInfo info = sample.SampleInfo;

                // The work day comes from the sample's creation time, not the current time, and it
                // limits the search for related tubes.
                day = WorkDayHelper.ComputeWorkDay(info.CreateTime);

                // 是否本分析仪管子
                isTubeValid = ReferenceEquals(tube.Analyzer, this);
                if (!isTubeValid)
                {
                    return false;
                }

                // 保留曾经关联过的采样和结果

                // 重新关联
                tube.RelateSampleToTube(sample, tubeType);

                // 开始新的轮次
                List<Tube> relatedTubes = null;

                // 如果是手动放管或指定分析则不用考虑关联管
                if (skipAnalyze || !unexpectedDispatching)
                {
                    relatedTubes = this.FindTube(day, info.SampleID, info.ItemType);
                    tube.StartNewRound(todoTestItems, relatedTubes, true);
                }

                isSuccess = true;
                return isSuccess;
            #region 调试信息
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess,
                    "Analyzer.RelateSampleToTube:fail, "
                    + "tube is {0}, "
                    + "unexpectedDispatching is {1}, sample is {2}, todoTestItems is {3}, isTubeValid is {4}, "
                    + "isSuccess is {5}.",
                    tube,
                    unexpectedDispatching, sample, todoTestItems, isTubeValid,
                    isSuccess);
            }
            #endregion
        }

        /// <summary>
        /// 取消试管与样本的关联。
        /// </summary>
        /// <param name="tube">试管。</param>
        internal void UnrelateSampleToTubeInternal(Tube tube)
        {
            #region 检查参数
            if (tube == null)
            {
                throw new ArgumentNullException("tube");
            }
            #endregion

            // 取消关联
            tube.UnrelateSampleToTube();

            // 通知试管状态改变
            if (this.rackCacheDispatched != null)
            {
                DelegateHelper.RaiseEvent(this.rackCacheDispatched, this);
            }
        }

        /// <summary>
        /// Convenience overload that passes null details.
        /// </summary>
        internal void RaiseDispatchTubeEvents(ITube tube, AnalyzerDispatchTubeAction action)
        {
            this.RaiseDispatchTubeEvents(tube, action, null);
        }

        internal void RaiseDispatchTubeEvents(ITube tube, AnalyzerDispatchTubeAction action, object details)
        {
            // A null tube raises no event, so callers can pass the result of a failed lookup
            // directly.
            if (tube != null)
            {
                DelegateHelper.RaiseEvent(this.tubeDispatched,
                    this, new AnalyzerDispatchTubeEventArgs(tube, action, details));
            }
        }
        #endregion

        #region 调度患者试管
        internal Tube DispatchTubeWhenScanningByPosition(AnalyzerQuery query)
        {
            #region 调试信息
            Tube tube = null;
            bool hasStartFirstRound = false;
            bool isSuccess = false;
            try
            {
            #endregion

                // PrepareTube may return null, and then the first round is not tried and no event
                // is raised.
                tube = this.PrepareTube(query);
                // hasStartFirstRound only feeds the log; the tube is returned whether or not a
                // round started.
                hasStartFirstRound = tube != null && this.TryStartFirstRoundByPosition(query, tube);

                RaiseDispatchTubeEvents(tube, AnalyzerDispatchTubeAction.Scan, query);

                isSuccess = tube != null;
                return tube;
            #region 调试信息
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, 
                    "Analyzer.DispatchTubeWhenScanningByPosition:fail, "
                    + "query is {0}, tube is {1}, hasStartFirstRound is {2}.",
                    query, tube, hasStartFirstRound);
            }
            #endregion
        }

        /// <summary>
        /// 查找试管并调度试管
        /// </summary>
        /// <param name="query">查询对象</param>
        /// <param name="specification">分析规格</param>
        /// <returns>试管对象，如果没有则为<c>null</c></returns>
        internal Tube DispatchTubeWhenScaning(AnalyzerQuery query, SampleAnalyzeSpecification specification)
        {
            #region 调试信息
            Tube tube = null;
            bool hasStartFirstRound = false;
            bool rerelatedSample = false;
            bool isSuccess = false;
            try
            {
            #endregion

                // 准备管子
                tube = this.PrepareTube(query);

                // 增加新轮次
                hasStartFirstRound = tube != null && this.TryStartFirstRound(query, tube, specification);

                // 判断是否重新与样本关联，避免存在如下场景新样本号绑定到旧管上：
                // 1.管子处于绑定样本但未分析；
                // 2.放入管子未扫描条码；
                // 3.扫描到的管子status显示为待分析；
                // 4.扫描条码成为未知新样本。
                rerelatedSample = tube != null && !hasStartFirstRound && this.TryRelateSample(query, tube);

                #region 兼容老工作列表
                // An invalid sample ID marks the tube as resolved; the out state from Resolve is
                // not used afterwards.
                if (tube != null && SampleDataHelper.IsSampleInvalid(query.SampleID))
                {
                    ResolvedState resolvedState = ResolvedState.UnResolved;
                    tube.Resolve(out resolvedState, ResolvedState.Resolved);
                }
                #endregion

                RaiseDispatchTubeEvents(tube, AnalyzerDispatchTubeAction.Scan, query);

                return tube;

            #region 调试信息
            }
            finally
            {
                // isSuccess is computed in the finally block, so an exception also counts as a
                // failure and gets logged.
                isSuccess = tube != null;
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, 
                    "Analyzer.DispatchTubeWhenScaning:fail, "
                    + "query is {0}, tube is {1}, "
                    + "hasStartFirstRound is {2}, rerelatedSample is {3}.", 
                    query, tube, 
                    hasStartFirstRound, rerelatedSample);
            }
            #endregion
        }

        /// <summary>
        /// Updates testing info without raising an event. Listeners hear of the change only when
        /// DispatchTubeWhenUpdateModePhase2 is called afterwards.
        /// </summary>
        internal void DispatchTubeWhenUpdateModePhase1(
            Tube tube, TestItems items, List<Tube> relatedTubes)
        {
            tube.UpdateTestingInfo(items, relatedTubes);
        }

        internal void DispatchTubeWhenUpdateModePhase2(Tube tube)
        {
            #region 兼容原来应用
            RaiseDispatchTubeEvents(tube, AnalyzerDispatchTubeAction.UpdateTestingInfo);
            #endregion
        }

        internal void DispatchTubeWhenAbortCounting(Tube tube, TestItems testItems)
        {
            // The AbortCounting event is raised only when the tube reports that the abort took
            // effect.
            bool isSuccess = tube.AbortCounting(testItems);

            if (isSuccess)
            {
                RaiseDispatchTubeEvents(tube, AnalyzerDispatchTubeAction.AbortCounting);
            }
        }
        #endregion

        #region 模拟实体的事件
        internal void OnQueryWorkSheet(object sender, AnalyzerQueryEventArgs e)
        {
            #region 调试信息
            SampleAnalyzeSpecification spec = null;
            Tube tube = null;
            bool isSuccess = false;
            try
            {
            #endregion

                AnalyzerQuery query = e.Query;
                spec = AnalyzeHelper.GetSampleAnalyzeSpecification();

                // With no query or no analyze specification the handler returns without setting
                // e.IsOk or any other result field.
                if (query == null || spec == null)
                {
                    return;
                }

                // 输入条码不为空时进行分析数据
                this.FitAnalyzerQuery(query);
                string sampleId = query.SampleID;
                e.SampleID = sampleId;

                // 试管位查找试管不存在条码，以json方式查询会存在试管位号为空
                bool invalidBarcode = SampleDataHelper.IsSampleInvalid(sampleId);
                // A position lookup is used only when the barcode is invalid and the query asks
                // for one; a valid barcode always takes the scanning path.
                bool queryByPosition = invalidBarcode && query.QueryByTubePosition;

                // 调度试管
                if (queryByPosition)
                {
                    tube = this.DispatchTubeWhenScanningByPosition(query);
                }
                else
                {
                    tube = this.DispatchTubeWhenScaning(query, spec);
                }

                // 生成传回到软件UI的接口数据
                e.SampleInfo = new SampleInfo { SampleID = query.SampleID, ItemType = query.ProjectType };

                ITubeBasicAccess tubeInfo = tube == null ? null : tube.TubeBasicAccess;
                SampleInfo sampleInfo = tubeInfo == null ? null : tubeInfo.SampleInfo;
                TestItems uientry = tube == null ? null : tube.ToDoItems;
                // A tube that exists but has not started any round still reports IsOk false.
                e.IsOk = tube != null && tube.HasStartedRounds;
                e.AnalyzeMode = uientry == null ? string.Empty : uientry.RemainTestItemsString;
                e.NeedDilute = uientry != null && uientry.Dilute;
                e.MultiQuantity = uientry != null && uientry.MultiQuantity;

                if (queryByPosition)
                {
                    // On the position path the tube's sample replaces both SampleID and
                    // SampleInfo, but only when that sample has a non-empty ID.
                    if (sampleInfo != null && tubeInfo != null
                        && !string.IsNullOrEmpty(sampleInfo.SampleID))
                    {
                        e.SampleID = sampleInfo.SampleID;
                        e.SampleInfo = sampleInfo;
                    }

                    e.PatientInfo = tubeInfo == null ? new PatientInfo() : tubeInfo.PatientInfo;
                }
                else
                {
                    // On the barcode path the tube's sample info is used only when both its ID and
                    // item type equal the query's.
                    if (sampleInfo != null && sampleInfo.SampleID == query.SampleID && sampleInfo.ItemType == query.ProjectType)
                    {
                        e.SampleInfo = sampleInfo;
                    }

                    e.PatientInfo = tubeInfo == null ? new PatientInfo() : tubeInfo.PatientInfo;
                }

                // Without a tube, both modes are reported as 0.
                e.SampleMode = tubeInfo == null ? 0 : tubeInfo.SampleMode;
                e.BloodMode = tubeInfo == null ? 0 : tubeInfo.BloodMode;

                isSuccess = e.IsOk;
            #region 调试信息
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, 
                    "Analyzer.OnQueryWorkSheet:fail, "
                    + "this i s {0}, sender is {1}, e is {2}, specification is {3}, tube is {4}, "
                    + "isSuccess is {5}.",
                    this, sender, e, spec, tube, 
                    isSuccess);
            }
            #endregion
        }

        /// <summary>
        /// 查询待处理试管
        /// </summary>
        /// <param name="sender">发送对象。</param>
        /// <param name="e">查询事件参数。</param>
        internal void OnQueryWorkSheet(object sender, AnalyzerQueryWorklistEventArgs e)
        {
            // IsOk starts false, so an exception in the filter leaves it false and triggers the
            // failure log.
            e.IsOk = false;
            // step holds the outcome code of the last order evaluated by the filter, 0 when the
            // list is empty, and is only logged.
            int step = 0;
            #region 调试信息
            try
            #endregion
            {
                WorklistConfig worklistConfig = ConfigProvider.ReadConfig<WorklistConfig>();
                WorkDay day = WorkDayHelper.ComputeWorkDay();

                // The lambda runs lazily and is evaluated by ToList below, in list order, so step
                // ends up describing the last order examined.
                e.Worklist = TubeOrders.Where(p =>
                {
                    //查询所有试管
                    if (e.QueryOrder == null)
                    {
                        step = -1;
                        // The window is [day.StartTime minus (DaysToDisplayWorklist - 1) days,
                        // day.EndTime). For example, with 3 days it starts two days before the
                        // current work day. A null QueryOrder returns every order in that window
                        // whose state is Start.
                        return p.CreateTime >= day.StartTime.AddDays(-worklistConfig.DaysToDisplayWorklist + 1)
                        && p.CreateTime < day.EndTime
                        && p.TubeOrderState == TubeOrderState.Start;
                    }
                    //查询范围是否正确，如果查询范围错误，就不需要比对其他的字段了
                    if (p.CreateTime < day.StartTime.AddDays(-worklistConfig.DaysToDisplayWorklist + 1) || p.CreateTime >= day.EndTime)
                    {
                        step = 1;
                        return false;
                    }
                    //生成时间和条码全匹配算满足
                    if (e.QueryOrder.CreateTime != DateTime.MinValue
                        && e.QueryOrder.CreateTime != p.CreateTime)
                    {
                        step = 2;
                        return false;
                    }
                    //提交时间匹配
                    if (e.QueryOrder.SubmissionTime != null
                        && e.QueryOrder.SubmissionTime != p.SubmissionTime)
                    {
                        step = 3;
                        return false;
                    }
                    //采样时间匹配
                    if (e.QueryOrder.SampleTime != null
                        && e.QueryOrder.SampleTime != p.SampleTime)
                    {
                        step = 4;
                        return false;
                    }
                    //子订单匹配
                    if ((int)e.QueryOrder.TubeOrderState != -1
                        && p.TubeOrderState != e.QueryOrder.TubeOrderState)
                    {
                        step = 5;
                        return false;
                    }
                    //条码匹配
                    if (e.QueryOrder.SampleID != string.Empty
                        && p.SampleID != e.QueryOrder.SampleID)
                    {
                        step = 6;
                        return false;
                    }
                    //项目匹配
                    if (e.QueryOrder.AnalyseItems != string.Empty
                        && p.AnalyseItems != e.QueryOrder.AnalyseItems)
                    {
                        step = 7;
                        return false;
                    }
                    //架号匹配
                    if (e.QueryOrder.RackNO != null
                        && p.RackNO != e.QueryOrder.RackNO)
                    {
                        step = 8;
                        return false;
                    }
                    //孔号匹配
                    if (e.QueryOrder.TubeNO != null
                        && p.TubeNO != e.QueryOrder.TubeNO)
                    {
                        step = 9;
                        return false;
                    }
                    //样本类型匹配
                    if (e.QueryOrder.BloodMode != BloodMode.None
                        && p.BloodMode != e.QueryOrder.BloodMode)
                    {
                        step = LaseTubeIndex;
                        return false;
                    }
                    //病患姓名匹配
                    if (e.QueryOrder.PatientInfo.PatientName != string.Empty
                        && p.PatientInfo.PatientName != e.QueryOrder.PatientInfo.PatientName)
                    {
                        step = 11;
                        return false;
                    }
                    //宠物主人匹配
                    if (e.QueryOrder.PatientInfo.OwnerName != string.Empty
                        && p.PatientInfo.OwnerName != e.QueryOrder.PatientInfo.OwnerName)
                    {
                        step = 12;
                        return false;
                    }
                    //性别匹配
                    if (e.QueryOrder.PatientInfo.Gender != string.Empty
                        && p.PatientInfo.Gender != e.QueryOrder.PatientInfo.Gender)
                    {
                        step = 13;
                        return false;
                    }
                    //年龄匹配
                    if (e.QueryOrder.PatientInfo.Age != null
                        && p.PatientInfo.Age != e.QueryOrder.PatientInfo.Age)
                    {
                        // Each age mismatch is logged with both values before the order is
                        // rejected.
                        GenericLogger<TraceLogger>.RecordInfo(
                            "Analyzer.OnQueryWorkSheet: query age is {0}, patient age is {1}.",
                            e.QueryOrder.PatientInfo.Age, p.PatientInfo.Age);
                        step = 14;
                        return false;
                    }
                    //年龄类型匹配
                    if (e.QueryOrder.PatientInfo.AgeType != AgeType.None 
                        && p.PatientInfo.AgeType != e.QueryOrder.PatientInfo.AgeType)
                    {
                        step = 15;
                        return false;
                    }
                    //创建用户匹配
                    if (e.QueryOrder.CreateUser != string.Empty
                        && p.CreateUser != e.QueryOrder.CreateUser)
                    {
                        step = 16;
                        return false;
                    }
                    //提交者匹配
                    if (e.QueryOrder.Submiter != string.Empty
                        && p.Submiter != e.QueryOrder.Submiter)
                    {
                        step = 17;
                        return false;
                    }
                    // An order that passes every set field is kept and converted with
                    // TubeOrderHelper.ToTubeOrderData.
                    return true;
                }).Select(p => TubeOrderHelper.ToTubeOrderData(p)).ToList();

                e.IsOk = true;
            }
            #region 调试信息
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!e.IsOk,
                    "Analyzer.OnQueryWorkSheet:fail, "
                    + "this i s {0}, sender is {1}, e is {2}, list count is {3}.",
                    this, sender, e, e.Worklist.Count);

                // Always logs the final count together with the last step code, whether or not the
                // query succeeded.
                GenericLogger<TraceLogger>.RecordInfo(
                    "Analyzer.OnQueryWorkSheet: list count is {0}, step is {1}.", e.Worklist.Count, step);
            }
            #endregion
        }

        internal void OnTubeOrderStateChanged(object sender, TubeOrderChangedEventArgs e)
        {
            // Re-raises the tube order event with the analyzer as sender and the same arguments.
            DelegateHelper.RaiseEvent(this.tubeOrderStateChanged, this, e);
        }
        #endregion

    }
}
