/*
 * Coordinates consistency groups of blood analyzers: it builds default group models from the
 * analyzers' IVDs, copies and unit-converts in-control parameter ranges, and attaches or detaches
 * related samples. Orders and arriving results follow one path: a per-sample-ID lock object is
 * fetched from an LRU cache, subscribers are asked to find an existing consistency sample and
 * group, and a prepare event runs under that lock when none is found. The service does no sample
 * storage itself; subscribers to its events supply samples, groups and orders and hear about
 * changes. Initialize must run before any call that fetches a sample lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CoreDomains {
    /// <summary>
    /// Exposed as a process-wide singleton through Instance; its state is the async runner and the
    /// lock cache, and the rest comes from event subscribers.
    /// </summary>
    public class ConsistencyGroupService : IConsistencyGroupService {
        /// <summary>
        /// Queue for fire-and-forget notifications sent to analyzers; Uninitialize disposes it and
        /// sets it to null, after which SyncSpecialCarrierOrder skips sending.
        /// </summary>
        private AsyncTaskSequentialRunner asyncRunner = new AsyncTaskSequentialRunner(true);
        /// <summary>
        /// Cache of per-sample-ID lock objects, null until Initialize runs, so any lock lookup
        /// before then throws NullReferenceException.
        /// </summary>
        private IRepsCache addSampleLocks;
        /// <summary>
        /// Returns the single instance created by the static field initializer below.
        /// </summary>
        public static IConsistencyGroupService Instance {
            get { return ConsistencyGroupService.instance; }
        }
        /// <summary>
        /// Raised while an order query runs and no existing sample was found; the handler sets the
        /// sample and group on the args under the sample ID lock.
        /// </summary>
        public event EventHandler<QueryingConsistencySamplePrepareEventArgs> PrepareQueryingOrderConsistencySample;
        /// <summary>
        /// Raised when results arrive and no existing sample was found; the handler sets the sample
        /// and group on the args under the lock of the results' sample ID.
        /// </summary>
        public event EventHandler<ConsistencyResultArrivingPrepareEventArgs> PrepareResultArrivingConsistencySample;
        /// <summary>
        /// Invoked directly, not through DelegateHelper, so the Order a handler writes into the
        /// shared args can be read back; with several subscribers the last value written wins.
        /// </summary>
        public event EventHandler<ConsistencySampleOrderEventArgs> OrderingConsistencySample;
        /// <summary>
        /// Raised after related samples are removed, added or updated on a group, carrying the
        /// group, the affected entries and the kind of change.
        /// </summary>
        public event EventHandler<GroupRelatedSampleEventArgs> GroupRelatedSampleChanged;
        /// <summary>
        /// Asked first, for both orders and results, to locate an existing sample and group for a
        /// tube and analyzer before any prepare event is raised.
        /// </summary>
        public event EventHandler<ConsistencySamplePrepareEventArgs> FindCorrectSample;
        /// <summary>
        /// Raised from PrepareConsistencySample's finally block, so subscribers hear of every
        /// result set, even when no sample was found or an exception is propagating.
        /// </summary>
        public event EventHandler<ConsistencyResultArrivedEventArgs> ConsistencyResultArrived;
        /// <summary>
        /// Raised once UpdateConsistencyGroupByModel has applied every part of a model to a group.
        /// </summary>
        public event EventHandler<ConsistencyGroupEventArgs> ConsitencyGroupSetInfoChanged;

        //必须在此位置，否则会影响实例构造
        private static ConsistencyGroupService instance = new ConsistencyGroupService();

        /// <summary>
        /// Passed as both constructor arguments of the lock cache in Initialize.
        /// </summary>
        private static int addSampleLockCount = 24;

        /// <summary>
        /// Creates the lock cache and always reports success; it must precede Order,
        /// PrepareConsistencySample and GetConsistencySampleLock.
        /// </summary>
        public bool Initialize() {
            this.addSampleLocks = new LruCache(ConsistencyGroupService.addSampleLockCount, addSampleLockCount);
            return true;
        }
        /// <summary>
        /// Disposes the runner under a lock on this instance and clears the field, so a second call
        /// finds it null and does nothing; the finish is logged even if Dispose throws.
        /// </summary>
        public bool Uninitialize() {
            try {
                lock (this) {
                    if (null != this.asyncRunner) {
                        this.asyncRunner.Dispose();
                        this.asyncRunner = null;
                    }
                }
                return true;
            }
            finally {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencyGroupService.Uninitialize:finished.");
            }
        }

        /// <summary>
        /// Null analyzers or option give an empty list; otherwise analyzers are split into IVD
        /// groups and each group yields one model per consistency IVD type that has at least two
        /// IVDs.
        /// </summary>
        public List<ConsistencyGroupModel> CreateDefaultConsistencyGroupModelSet(List<IAnalyzer> analyzeSet, ConsistencyGroupServiceOption option) {
            if (null == analyzeSet || null == option) {
                return new List<ConsistencyGroupModel>();
            } else {
                return this.CreateConsistencyGroupModelsFromIVDGroupSet(this.CreateIvdGroupsFromAnalyzerIvds(analyzeSet), option);
            }
        }

        /// <summary>
        /// Copies only the source group's in-control parameter ranges, filtered to parameters the
        /// given instrument types support; names, IVDs and sample rules of the target stay
        /// untouched.
        /// </summary>
        public bool CopyCurGroupContentToTargetGroup(IConsistencyGroup targetCopyGroup, IConsistencyGroup srcSelectedGroup, List<InstrumentType> supportInstrumentTypes) {
            if (null == targetCopyGroup || null == srcSelectedGroup) {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencyGroupService.CopyCurGroupContentToTargetGroup : targetCopyGroup = {0}, srcSelectedGroup = {1}", targetCopyGroup, srcSelectedGroup);
                return false;
            }

            List<ConsistencyGroupInControlParamRange> srcSelectGroupParamRanges = srcSelectedGroup.GroupInControlParams;

            return this.UpdateTargetCopyGroupParamRanges(targetCopyGroup, srcSelectGroupParamRanges, supportInstrumentTypes);
        }
        /// <summary>
        /// Collects the blood-routine IVDs of consistency analyzers only, read from each analyzer's
        /// AnalyzerInfo; analyzers whose info has a null IVD list add nothing, and a null input
        /// yields an empty list.
        /// </summary>
        public List<IVDInfo> GetConsistencyAnalyzersIvdsSet(List<IAnalyzer> analyzers) {
            if (null == analyzers) {
                return new List<IVDInfo>();
            }

            List<IAnalyzer> consistencyAnalyzers = analyzers.Where(n => IsConsistencyAnalyzer(n)).ToList();
            List<AnalyzerInfo> analyzerInfos = consistencyAnalyzers.Select(analyzer => analyzer.GetAnalyzerInfo()).ToList();

            List<IVDInfo> result = new List<IVDInfo>();
            foreach (var item in analyzerInfos) {
                List<IVDInfo> ivds = item.IVDs;
                if (null != ivds) {
                    List<IVDInfo> newIvds = ivds.Where(n => n.IVDType == IVDType.BloodRoutine || n.IVDType == IVDType.BloodRoutine).ToList();
                    result.AddRange(newIvds);
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the lock object the cache holds for this sample ID; CreateConsistencySampleLock
        /// is given as the builder and returns a new plain object for any ID.
        /// </summary>
        public object GetConsistencySampleLock(object sampleID) {
            return this.addSampleLocks.GetObject(sampleID, new BuildObjectHandler(CreateConsistencySampleLock));
        }
        /// <summary>
        /// Order flow: fetch the sample lock, find or prepare the consistency sample, ask
        /// OrderingConsistencySample subscribers for the order, apply it to the sample and
        /// optionally match a reference group. A null query throws; a missing sample returns the
        /// context result without ordering.
        /// </summary>
        public OrderConsistencySampleOperationResult Order(DateTime createTime, AnalyzerQuery query, IAnalyzer analyzer, ITube tube, IRefRange refRange, bool isMatchRefGroup) {
            if (null == query) {
                throw new ArgumentNullException("query");
            }

            OrderConsistencySampleOperationContext context = null;

            DateTime operateTime = DateTimeHelper.Now;
            bool hasError = false;
            try {
                // The lock is stored in the context, but Order itself does not enter it;
                // PrepareQueryingOrderSample fetches the lock again by the same sample ID and
                // holds it only around its handler.
                object sampleLock = this.GetConsistencySampleLock(query.SampleID);
                context = new OrderConsistencySampleOperationContext(sampleLock, operateTime);

                this.CheckAndProductQueryingOrderConsistencySample(context, createTime, query, analyzer, tube, isMatchRefGroup);
                IConsistencySample consistencySample = context.ConsistencySample;
                //如果无法获得样本表示未查到，由上层决策
                if (null == consistencySample) {
                    hasError = true;
                    return context.ToResult();
                }

                // If no handler is subscribed, context.Order is left as it was and that value is
                // still passed to the sample's Order call below.
                this.OrderConsistencySample(context, query, analyzer, tube);

                consistencySample.Order(context.Order);

                // The reference group match result is ignored; a failed match still ends as a
                // successful Order.
                if (isMatchRefGroup) {
                    //参考组匹配
                    this.MatchRefGroup(context.ConsistencySample, refRange);
                }

                // Set only on the full path, so a result returned for a missing sample keeps
                // whatever operation type the context started with.
                context.OperationType = OrderSampleOperationType.Order;
                return context.ToResult();
            }
            finally {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencyGroupService.Order:finished, context is {0}, createTime is {1}, query is {2}, analyzer is {3}, tube is {4}, hasError is {5}", context, createTime, query, analyzer, tube, hasError);
            }
        }

        /// <summary>
        /// Returns false only for a null analyzer and true otherwise; for a consistency analyzer an
        /// empty special-carrier order is queued and sent later, so a failure while sending does
        /// not change the return value.
        /// </summary>
        public bool SyncSpecialCarrierOrder(IAnalyzer analyzer) {
            bool succeed = false;

            try {
                if (analyzer == null) {
                    return false;
                }
                if (IsConsistencyAnalyzer(analyzer)) {

                    AutoExamChannelNativeMethods.EvtSyncSpecialCarrierOrder order = AutoExamChannelNativeMethods.EvtSyncSpecialCarrierOrder.Empty;

                    if (null != this.asyncRunner) {
                        this.asyncRunner.RunAsync(() => {
                            analyzer.SendSpecialCarrierOrderNotify(order);
                        });
                    }
                    succeed = true;
                } else {
                    succeed = true;
                }

                return succeed;
            }
            finally {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencyGroupService.SyncSpecialCarrierOrder: failed!, analyzer is {0}", analyzer);
            }
        }

        /// <summary>
        /// 匹配参考组
        /// </summary>
        /// <param name="sample"></param>
        /// <param name="refRange"></param>
        /// <returns></returns>
        public bool MatchRefGroup(IConsistencySample sample, IRefRange refRange) {
            // Tracks the outcome for the finally block, which logs only when the match did not
            // succeed.
            bool succeed = false;
            try {
                if (null == sample) {
                    return false;
                }
                if (null == refRange) {
                    return false;
                }

                PatientInfo patientInfo = sample.PatientInfo;
                // Matching uses the patient's age, age type and gender from the sample; a missing
                // group or group info ends with false before the sample is touched.
                IRefGroup matchRefGroup = refRange.MatchRefGroup(patientInfo.Age, patientInfo.AgeType, patientInfo.Gender);

                if (null == matchRefGroup || null == matchRefGroup.RefGrpInfo) {
                    return false;
                }

                string refGroupName = RefGroupConvertor.GetRefGroupStr(matchRefGroup.RefGrpInfo.RefGrpBasic.RefGroupName);
                sample.EditSampleRefGroupName(refGroupName);

                //默认参考组的上下限更新
                Dictionary<string, ParamObject> dict = new Dictionary<string, ParamObject>();
                if (null != matchRefGroup.RefGrpInfo.RefLimitInfos) {

                    foreach (var refLimitInfo in matchRefGroup.RefGrpInfo.RefLimitInfos) {
                        ParamObject paramObj = new ParamObject();
                        paramObj.Name = refLimitInfo.ParamName;
                        paramObj.High = refLimitInfo.HighLimit;
                        paramObj.Low = refLimitInfo.LowLimit;
                        paramObj.Unit = refLimitInfo.Unit;
                        dict[paramObj.Name] = paramObj;
                    }
                    sample.UpdateParamRefLimits(dict);
                }
                succeed = true;
                return succeed;
            } catch (Exception e) {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e)) {
                    throw;
                }
                succeed = false;
                return succeed;
            }
            finally {
                GenericLogger<TraceLogger>.RecordInfoIf(!succeed, "ConsistencyGroupService.MatchRefGroup:fail, sample is {0}.", sample);
            }
        }
        /// <summary>
        /// A null group, a null list or an empty list is refused with false; the change event is
        /// raised only after the group reports a successful removal.
        /// </summary>
        public bool UmountRelatedSamples(IConsistencyGroup group, List<ConsistencyGroupRelatedSample> samples) {
            if (group == null || samples == null || samples.Count <= 0) {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencyGroupService.UmountRelatedSamples: failed, group is {0}.", group);
                return false;
            }

            bool succeed = false;
            try {
                if (!group.RemoveRelatedSamples(samples)) {
                    return false;
                }

                EventHandler<GroupRelatedSampleEventArgs> evtGroupRelatedSampleChanged = this.GroupRelatedSampleChanged;
                if (null != evtGroupRelatedSampleChanged) {
                    // The event is raised inside the try, so a non-critical exception from a
                    // handler makes the method return false even though the samples were already
                    // removed.
                    DelegateHelper.RaiseEvent(evtGroupRelatedSampleChanged, this, new GroupRelatedSampleEventArgs(group, samples, GroupRelatedSampleChangedType.SampleDeleted));
                }
                succeed = true;
                return true;
            } catch (Exception e) {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e)) {
                    throw;
                }
                return false;
            }
            finally {
                // Logs on success, naming the group and the removed samples.
                GenericLogger<TraceLogger>.RecordInfoIf(succeed, "ConsistencyGroupService.UmountRelatedSamples: group = {0}, deletedsamples = {1}.", group, samples);
            }
        }
        /// <summary>
        /// 一致性关联组追加样本,若样本关联的组的唯一标识发生变化则移除之前的关联(链表或可以从样本表中获取)以防止出现占用问题
        /// </summary>
        /// <param name="group"></param>
        /// <param name="sample"></param>
        /// <param name="matchedTests"></param>
        /// <returns></returns>
        public bool UpdateRelatedSample(IConsistencyGroup group, IConsistencySample sample, List<IConsistencyTest> matchedTests) {
            // AddOrUpdateSample decides whether the sample's entry is new or changed and returns
            // that kind, which becomes the event's change type; the created or updated entry comes
            // back through relatedSample.
            if (group == null || sample == null) {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencyGroupService.AddRelatedSample: failed, group is {0}.", group);
                return false;
            }

            bool succeed = false;
            ConsistencyGroupRelatedSample relatedSample = null;
            try {
                // ToTestSummary keeps only tests with an analyse time; for example three matched
                // tests, one without a time, give two summaries, and a null test list passes null
                // to the group.
                var changedType = group.AddOrUpdateSample(sample.SampleIdentifier, sample.CreateTime, ToTestSummary(matchedTests), out relatedSample);

                EventHandler<GroupRelatedSampleEventArgs> evtGroupRelatedSampleChanged = this.GroupRelatedSampleChanged;
                if (null != evtGroupRelatedSampleChanged) {
                    DelegateHelper.RaiseEvent(evtGroupRelatedSampleChanged, this, new GroupRelatedSampleEventArgs(group, new List<ConsistencyGroupRelatedSample>() { relatedSample }, changedType));
                }

                succeed = true;
                return true;
            } catch (Exception e) {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e)) {
                    throw;
                }
                return false;
            }
            finally {
                GenericLogger<TraceLogger>.RecordInfoIf(!succeed, "ConsistencyGroupService.UpdateRelatedSample:finished, group is {0}, relatedSample is {1}.", group, relatedSample);
            }
        }
        /// <summary>
        /// Overload for an already built related-sample entry: the group updates it in place and
        /// the event always reports SampleUpdated.
        /// </summary>
        public bool UpdateRelatedSample(IConsistencyGroup group, ConsistencyGroupRelatedSample sample) {
            if (group == null || null == sample) {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencyGroupService.UmountRelatedSamples: failed, group is {0}.", group);
                return false;
            }

            bool succeed = false;
            try {
                group.UpdateRelatedSample(sample);
                EventHandler<GroupRelatedSampleEventArgs> evtGroupRelatedSampleChanged = this.GroupRelatedSampleChanged;
                if (null != evtGroupRelatedSampleChanged) {
                    DelegateHelper.RaiseEvent(evtGroupRelatedSampleChanged, this, new GroupRelatedSampleEventArgs(group, new List<ConsistencyGroupRelatedSample>() { sample }, GroupRelatedSampleChangedType.SampleUpdated));
                }

                succeed = true;
                return true;
            } catch (Exception e) {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e)) {
                    throw;
                }
                return false;
            }
            finally {
                GenericLogger<TraceLogger>.RecordInfoIf(succeed, "ConsistencyGroupService.UpdateRelatedSample: group = {0}, sample = {1}.", group, sample);
            }
        }
        /// <summary>
        /// Result flow: round the parameter values, fetch the sample lock, find or prepare the
        /// sample and group, then match the results against the sample. Returns null when either
        /// the sample or the group is missing; in that case group can still hold a non-null value
        /// while matchedTests stays null.
        /// </summary>
        public IConsistencySample PrepareConsistencySample(AnalyzerResults results, ITube relateTube, IAnalyzer analyzer, out List<IConsistencyTest> matchedTests, out IConsistencyGroup group) {
            if (null == results) {
                // The text given here becomes the exception's parameter name, since the
                // single-string constructor takes the parameter name.
                throw new ArgumentNullException("检查results参数有效性 。");
            }

            // Outputs are cleared first so every early return and exception leaves them defined.
            matchedTests = null;
            group = null;

            CommonMatchResult matchRes = new CommonMatchResult();
            IConsistencySample consistencySample = null;
            EventHandler<ConsistencyResultArrivedEventArgs> evtConsistencyResultArrivedHandler = null;
            try {
                //对结果中参数值数值进行处理，保留小数部分十位，处理组内距5范围判断异常问题
                this.RoundResults(results);

                object sampleLock = this.GetConsistencySampleLock(results.SampleInfo.SampleID);
                ConsistencyResultOperationContext context = new ConsistencyResultOperationContext(sampleLock);

                this.CheckAndProductResultArrivingSample(context, results, relateTube, analyzer);
                consistencySample = context.ConsistencySample;
                // Assigned before the null check, so the caller receives the group even when no
                // sample was found.
                group = context.Group;
                if (null == consistencySample || null == group) {
                    return null;
                }

                //匹配进行
                matchRes = consistencySample.Match(results, out matchedTests);

                return consistencySample;
            }
            finally {
                // Runs on every exit, including exceptions, so ConsistencyResultArrived fires once
                // per call whatever the outcome.
                evtConsistencyResultArrivedHandler = this.ConsistencyResultArrived;
                if (null != evtConsistencyResultArrivedHandler) {
                    DelegateHelper.RaiseEvent(evtConsistencyResultArrivedHandler, this, new ConsistencyResultArrivedEventArgs(results));
                }
                GenericLogger<TraceLogger>.RecordInfo("ReportService.PrepareMatchSample:finished, consistencySample is {0}, matchRes is {1}.", consistencySample, matchRes);
            }
        }

        /// <summary>
        /// Applies per-parameter rounding to every parameter of every result; a null result list
        /// leaves the results unchanged.
        /// </summary>
        private void RoundResults(AnalyzerResults results) {
            List<AnalyzerResultBase> allResults = results.Results;
            if (null == allResults) {
                return;
            }
            allResults.ForEach(r => {
                //对每一个结果中的参数对象的值进行处理
                var paramObjects = r.Parameters;
                paramObjects.ForEach(p => RoundParamValue(p));
            }); 
        }

        /// <summary>
        /// Rounds the reference, original and final results and both limits with the rules
        /// ParamCalService keeps for the parameter's name and unit; High and Low are cast to double
        /// because they are not nullable.
        /// </summary>
        private void RoundParamValue(ParamObject paramObject) {
            if (null == paramObject) {
                return;
            }
            string paramName = paramObject.Name;
            string units = paramObject.Unit;
            paramObject.RefResult = ParamCalService.RoundVaule(paramObject.RefResult, paramName, units);
            paramObject.OrgResult = ParamCalService.RoundVaule(paramObject.OrgResult, paramName, units);
            paramObject.Result = ParamCalService.RoundVaule(paramObject.Result, paramName, units);
            paramObject.High = (double)ParamCalService.RoundVaule(paramObject.High, paramName, units);
            paramObject.Low = (double)ParamCalService.RoundVaule(paramObject.Low, paramName, units);
        }

        /// <summary>
        /// 通过一致性模型更新一致性组信息
        /// </summary>
        /// <param name="groupModel"></param>
        /// <param name="group"></param>
        /// <param name="ivdInfos"></param>
        /// <returns></returns>
        public bool UpdateConsistencyGroupByModel(ConsistencyGroupModel groupModel, IConsistencyGroup group, List<ConsistencyGroupIVDInfo> ivdInfos) {
            if (null == groupModel) {
                return false;
            }
            if (null == group) {
                return false;
            }

            EventHandler<ConsistencyGroupEventArgs> evtConsitencyGroupSetInfoChanged = null;
            bool succeed = false;
            try {
                //更新组名
                group.GroupName = groupModel.GroupName;
                //更新目标值类型
                group.TargetValueType = groupModel.TargetValType;

                //更新组达到条件
                group.UpdateGroupSampleInfos(groupModel.ConsistencyGroupSampleInfoSet);

                //更新组规则
                group.UpdateInControlParams(groupModel.ConsistencyGroupInControlParamRangeSet);

                //更新架子号规则
                group.UpdateRackOrders(groupModel.ConsistencyGroupRackOrderSet);

                //更新IVD信息
                group.UpdateIvdInfos(ivdInfos);

                evtConsitencyGroupSetInfoChanged = this.ConsitencyGroupSetInfoChanged;
                if (null != evtConsitencyGroupSetInfoChanged) {
                    DelegateHelper.RaiseEvent(evtConsitencyGroupSetInfoChanged, this, new ConsistencyGroupEventArgs(group));
                }
                return true;
            }
            finally {
                GenericLogger<TraceLogger>.RecordInfoIf(!succeed, "ConsistencyGroupService.UpdateConsistencyGroupByModel:finished, groupModel is {0}, group is {1}, ivdInfos is {2}.", groupModel, group, ivdInfos);
            }
        }
        /// <summary>
        /// 转换一致性单组的参数单位
        /// </summary>
        /// <param name="model"></param>
        /// <param name="curUnits"></param>
        public void ConvertConsistencyGroupParamModelUnit(ConsistencyGroupModel model, Dictionary<string, string> curUnits) {
            if (null == model) {
                return;
            }
            if (null == curUnits) {
                return;
            }

            try {
                // Conversion writes into a clone so a failure part-way through a section list
                // leaves the model's entry untouched; only fully converted entries are copied
                // back.
                ConsistencyGroupModel copyModel = (model.Clone() as ConsistencyGroupModel);
                for (int i = 0; i < copyModel.ConsistencyGroupInControlParamRangeSet.Count; ++i) {
                    var item = copyModel.ConsistencyGroupInControlParamRangeSet[i];
                    // A parameter missing from curUnits gets a null target unit; conversion with a
                    // null unit fails, so such an entry changes only when it has no sections, in
                    // which case it is replaced and its unit becomes null.
                    string desUnit = curUnits.ContainsKey(item.ParamName) ? curUnits[item.ParamName] : null;

                    //单组目标值项单位在单组不存在时设置为默认
                    if (desUnit == item.Unit) {
                        continue;
                    }

                    bool needChange = true;
                    foreach (var paramRange in item.ParamRangeSections) {
                            double? lowVal;
                            double? upperVal = null;
                            double? offsetVal = null;

                            // Low, upper and offset are converted in that order with
                            // short-circuiting, so the first failure skips the rest and stops the
                            // whole entry.
                            bool succeed = this.ParamRangeSectionsUnitConvert(item.ParamName, item.Unit, desUnit, paramRange.Low, out lowVal);
                            succeed = succeed && this.ParamRangeSectionsUnitConvert(item.ParamName, item.Unit, desUnit, paramRange.Upper, out upperVal);
                            succeed = succeed && this.OffsetValUnitConvert(paramRange.OffsetValType, item.ParamName, item.Unit, desUnit, paramRange.OffsetValue, out offsetVal);

                            if (!succeed) {
                                needChange = false;
                                break;
                            }
                            paramRange.Low = lowVal;
                            paramRange.Upper = upperVal;
                            paramRange.OffsetValue = offsetVal;
                    }
                    
                    // Example: an entry with two sections where the second upper limit fails to
                    // convert stays as it was in the model, while an entry whose sections all
                    // convert is swapped for the converted copy and gets desUnit.
                    if (needChange) {
                        model.ConsistencyGroupInControlParamRangeSet[i] = copyModel.ConsistencyGroupInControlParamRangeSet[i];
                        model.ConsistencyGroupInControlParamRangeSet[i].Unit = desUnit;
                    }
                }
            } catch (Exception e) {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e)) {
                    throw;
                }
            }
        }

        #region helper
        /// <summary>
        /// Analyzers with a control device each become their own flow-line group named after the
        /// analyzer; IVDs of all other consistency analyzers are pooled into a single group added
        /// last. Example: two standalone analyzers and one line analyzer give two groups, the line
        /// group first.
        /// </summary>
        internal List<AnalyzerIvdGroup> CreateIvdGroupsFromAnalyzerIvds(List<IAnalyzer> analyzeSet) {
            List<AnalyzerIvdGroup> result = new List<AnalyzerIvdGroup>();
            if (null == analyzeSet) {
                return result;
            }

            List<IAnalyzer> consistencyAnalyzers = analyzeSet.Where(n => IsConsistencyAnalyzer(n)).ToList();
            List<IIVD> analyzerIvds = new List<IIVD>();
            AnalyzerIvdGroup goupIvds = new AnalyzerIvdGroup(ConsistencyGroupServiceOption.ConsistencyGroupType.SingleIvdSet, analyzerIvds);
            foreach (IAnalyzer analyzer in consistencyAnalyzers) {

                //流水线
                if (null != analyzer.ControlDevice) {
                    result.Add(new AnalyzerIvdGroup(analyzer.Name, ConsistencyGroupServiceOption.ConsistencyGroupType.FlowLineIvdSet, analyzer.IVDs));
                    continue;
                }

                //独立设备
                analyzerIvds.AddRange(analyzer.IVDs);
            }
            // The pooled group is added only when at least one standalone analyzer contributed
            // IVDs.
            if (analyzerIvds.Count > 0) {
                result.Add(goupIvds);
            }
            return result;
        }
        internal bool IsConsistencyAnalyzer(IAnalyzer analyzer) {
            // An analyzer counts as a consistency analyzer when it is not null and its first IVD
            // is not on the LIS channel; the other IVDs are not examined.
            return (null != analyzer && AnalyzerChannelType.LisChannel != analyzer.IVDs[0].Channel);
        }
        /// <summary>
        /// The sample ID is ignored; each call returns a new, distinct lock object.
        /// </summary>
        private static object CreateConsistencySampleLock(object sampleID) {
            return new object();
        }
        /// <summary>
        /// Builds test summaries for the group's related-sample entry, carrying analyse time,
        /// instrument serial number, test identifier and type; tests without an analyse time are
        /// dropped.
        /// </summary>
        private static List<ConsistencyTestSummary> ToTestSummary(List<IConsistencyTest> tests) {
            if (null == tests) {
                return null;
            }

            List<ConsistencyTestSummary> result = new List<ConsistencyTestSummary>();
            foreach (IConsistencyTest test in tests) {
                if (test.AnalyseInfo.AnalyseTime.HasValue) {
                    ConsistencyTestSummary tempSummary = new ConsistencyTestSummary();
                    tempSummary.AnalyseTime = test.AnalyseInfo.AnalyseTime;
                    tempSummary.InstrumentSerialNo = test.AnalyseInfo.InstrumentSerialNo;
                    tempSummary.TestIdentifier = test.Identifier;
                    tempSummary.Type = test.Type;
                    result.Add(tempSummary);
                }
            }
            return result;
        }
        /// <summary>
        /// 目标值等单位转换
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="srcUnit"></param>
        /// <param name="desUnit"></param>
        /// <param name="value"></param>
        /// <param name="convertedValue"></param>
        /// <returns></returns>
        internal bool ParamRangeSectionsUnitConvert(string paramName, string srcUnit, string desUnit, double? value, out double? convertedValue) {

            if (string.IsNullOrEmpty(paramName) || null == srcUnit || null == desUnit) {
                convertedValue = value;
                return false;
            }
            if (!value.HasValue) {
                convertedValue = value;
                return true;
            }

            object errorInfo = string.Empty;
            var ret = UnitConvertor.UnitConvert(paramName, srcUnit, desUnit, value, errorInfo);

            if (ret is string) {
                convertedValue = value;
                return false;
            }

            convertedValue = (double?)ret;
            return true;
        }
        /// <summary>
        /// Only absolute offsets are expressed in the parameter's unit and converted; any other
        /// offset type is kept as is and counts as success.
        /// </summary>
        private bool OffsetValUnitConvert(OffsetType offsetType, string paramName, string srcUnit, string desUnit, double? value, out double? convertedValue) {
            if (OffsetType.AbsoluteVal == offsetType) {
                return this.ParamRangeSectionsUnitConvert(paramName, srcUnit, desUnit, value, out convertedValue);
            } else {
                convertedValue = value;
            }
            return true;
        }

        /// <summary>
        /// Returns false when the target has no IVD infos, otherwise replaces its in-control ranges
        /// with clones of the source ranges whose parameter is among the supported blood parameters
        /// for the given instrument types.
        /// </summary>
        private bool UpdateTargetCopyGroupParamRanges(IConsistencyGroup targetgroup, List<ConsistencyGroupInControlParamRange> srcGroupParamRanges, List<InstrumentType> instrumentTypes) {

            if ((targetgroup == null) || (srcGroupParamRanges == null)) {
                GenericLogger<TraceLogger>.RecordInfo("ConsistencyGroupService.CopyCurGroupContentToTargetGroup : targetgroup = {0}, srcGroupParamRanges = {1}", targetgroup, srcGroupParamRanges);
                return false;
            }

            List<ConsistencyGroupIVDInfo> groupIvdInfos = targetgroup.GroupIvdInfos;
            if (null == groupIvdInfos) {
                return false;
            }

            List<ConsistencyGroupInControlParamRange> resParamRanges = new List<ConsistencyGroupInControlParamRange>();

            var instrumentService = InstrumentService.Instance;
            List<string> supportParams;
            //判断标本
            supportParams = instrumentService.GetParams(new List<ParamUseType>() { ParamUseType.None }, instrumentTypes, new List<CellSeriesType>() { CellSeriesType.None }, ItemType.Blood);
            foreach (var inControlParam in srcGroupParamRanges) {
                if (!supportParams.Contains(inControlParam.ParamName)) {
                    continue;
                }

                // Clones are added so the target group receives its own entries rather than the
                // source's list items.
                resParamRanges.Add(inControlParam.Clone() as ConsistencyGroupInControlParamRange);
            }

            //目标组的组内距更新
            return targetgroup.UpdateInControlParams(resParamRanges);
        }
        /// <summary>
        /// 创建
        /// </summary>
        /// <param name="ivdGroups"></param>
        /// <param name="option"></param>
        /// <returns></returns>
        private List<ConsistencyGroupModel> CreateConsistencyGroupModelsFromIVDGroupSet(List<AnalyzerIvdGroup> ivdGroups, ConsistencyGroupServiceOption option) {
            List<ConsistencyGroupModel> result = new List<ConsistencyGroupModel>();
            if (null == ivdGroups) {
                return result;
            }

            // Models made so far in this call are passed to the name builder so it can take
            // already generated names into account.
            List<ConsistencyGroupModel> localCrrentSet = new List<ConsistencyGroupModel>();

            foreach (var item in ivdGroups) {
                var gourpsInfo = this.GetConsistencyIvdTypeGroupsInfo(item);

                foreach (var ivdTypeGroup in gourpsInfo) {
                    //小于2则不满足一致性要求
                    if (ivdTypeGroup.Value.Count < 2) {
                        continue;
                    }
                    //默认第二个为目标组
                    var groupIvds = this.IVDInfoSet2GroupIVDInfoDtoSet(ivdTypeGroup.Value);
                    // Index 1 is safe here because the count check guarantees at least two IVDs;
                    // example: three IVDs give three entries, with only the second marked as
                    // target.
                    groupIvds[1].IsTargetIvd = true;
                    string defaultGroupName = option.CreateDefaultConsistencyGroupName(item.GroupType, ivdTypeGroup.Key, item.AnalyzerName, localCrrentSet);
                    ConsistencyGroupModel model = new ConsistencyGroupModel(string.Empty, defaultGroupName, groupIvds, TargetValueType.TargetIvdResult, new List<ConsistencyGroupInControlParamRange>(), new List<ConsistencyGroupSampleInfo>(), new List<ConsistencyGroupRackOrder>());
                    result.Add(model);
                    localCrrentSet.Add(model);
                }
            }
            return result;
        }
        /// <summary>
        /// Returns one entry per consistency IVD type other than None, in Enum.GetValues order,
        /// even when its list is empty; an IVD whose instrument type maps to several consistency
        /// types appears in each matching list.
        /// </summary>
        private List<KeyValuePair<ConsistencyIVDType, List<IIVD>>> GetConsistencyIvdTypeGroupsInfo(AnalyzerIvdGroup ivdGroup) {
            List<KeyValuePair<ConsistencyIVDType, List<IIVD>>> result = new List<KeyValuePair<ConsistencyIVDType, List<IIVD>>>();
            if (null == ivdGroup || null == ivdGroup.Ivds || ivdGroup.Ivds.Count <= 0) {
                return result;
            }
            foreach (ConsistencyIVDType consistencyIVDType in Enum.GetValues(typeof(ConsistencyIVDType))) {
                if (ConsistencyIVDType.None != consistencyIVDType) {
                    List<IIVD> existConsistencyIvdTypeGroupIvds = new List<IIVD>();
                    foreach (var ivd in ivdGroup.Ivds) {
                        var ivdConsistencyTypes = InstrumentTypeHelper.GetConsistencyIVDType(ivd.InstrumentType);
                        if (ivdConsistencyTypes.Contains(consistencyIVDType)) {
                            existConsistencyIvdTypeGroupIvds.Add(ivd);
                        }
                    }
                    result.Add(new KeyValuePair<ConsistencyIVDType, List<IIVD>>(consistencyIVDType, existConsistencyIvdTypeGroupIvds));
                }
            }
            return result;
        }
        /// <summary>
        /// 将IVD转换为组IVD
        /// </summary>
        /// <param name="ivds"></param>
        /// <returns></returns>
        private List<ConsistencyGroupIVDInfoDto> IVDInfoSet2GroupIVDInfoDtoSet(List<IIVD> ivds) {
            if (null == ivds) {
                return new List<ConsistencyGroupIVDInfoDto>();
            }

            List<ConsistencyGroupIVDInfoDto> sets = new List<ConsistencyGroupIVDInfoDto>();
            foreach (var ivd in ivds) {
                ConsistencyGroupIVDInfoDto ivdInfoDto = new ConsistencyGroupIVDInfoDto();
                ivdInfoDto.SerialNo = ivd.SerialNo;
                ivdInfoDto.IvdType = ivd.IVDType;
                ivdInfoDto.InstrumentType = ivd.InstrumentType;
                ivdInfoDto.IsTargetIvd = false;
                sets.Add(ivdInfoDto);
            }
            return sets;
        }

        /// <summary>
        /// Skips all work when the context already holds a sample; otherwise asks FindCorrectSample
        /// subscribers first and falls back to the querying prepare event when either the sample or
        /// the group is missing, whose outputs replace both.
        /// </summary>
        private void CheckAndProductQueryingOrderConsistencySample(OrderConsistencySampleOperationContext context, DateTime createTime, AnalyzerQuery query, IAnalyzer analyzer, ITube tube, bool isMatchRefGroup) {
            bool alreadyProductedSample = false;
            bool succeed = false;
            IConsistencyGroup consistencyGroup = null;
            IConsistencySample consistencySample = null;
            try {
                alreadyProductedSample = null != context.ConsistencySample;
                if (alreadyProductedSample) {
                    succeed = true;
                    return;
                }

                this.TryFindCorrectSample(tube, analyzer, out consistencySample, out consistencyGroup);
                if (null == consistencySample || null == consistencyGroup) {
                    this.PrepareQueryingOrderSample(createTime, query, analyzer, tube, out consistencySample, out consistencyGroup);
                }
                context.ConsistencySample = consistencySample;
                context.ConsistencyGroup = consistencyGroup;
                succeed = true;
            }
            finally {
                // Logs on failure and also when an already prepared sample was reused.
                GenericLogger<TraceLogger>.RecordInfoIf(!succeed || alreadyProductedSample, "ConsistencyGroupService.CheckAndProductQueryingOrderConsistencySample:finished, context is {0}, query is {1}, alreadyProductedSample is {2}", context, query, alreadyProductedSample);
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="context"></param>
        /// <param name="query"></param>
        /// <param name="analyzer"></param>
        /// <param name="tube"></param>
        private void OrderConsistencySample(OrderConsistencySampleOperationContext context, AnalyzerQuery query, IAnalyzer analyzer, ITube tube) {

            EventHandler<ConsistencySampleOrderEventArgs> evtOrderingSample = null;
            bool succeed = false;
            try {
                evtOrderingSample = this.OrderingConsistencySample;
                if (null == evtOrderingSample) {
                    return;
                }
                var evtArgs = new ConsistencySampleOrderEventArgs(query, context.ConsistencySample, tube);
                evtOrderingSample(this, evtArgs);
                context.Order = evtArgs.Order;
                succeed = true;
            }
            finally {
                GenericLogger<TraceLogger>.RecordInfoIf(!succeed, "ReportService.OrderSample:fail, context is {0}, query is {1}, analyzer is {2}, tube is {3}, handler is {4}.", context, query, analyzer, tube, evtOrderingSample);
            }
        }

        /// <summary>
        /// Same find-then-prepare order as for queries, but without the already-prepared check,
        /// since each result call starts with a fresh context.
        /// </summary>
        private void CheckAndProductResultArrivingSample(ConsistencyResultOperationContext context, AnalyzerResults results, ITube tube, IAnalyzer analyzer) {
            bool succeed = false;
            IConsistencyGroup consistencyGroup = null;
            IConsistencySample consistencySample = null;
            try {
                //匹配与关联样本(从队列中出队/未出队场景)
                this.TryFindCorrectSample(tube, analyzer, out consistencySample, out consistencyGroup);
                if (null == consistencySample || null == consistencyGroup) {
                    // 检测结果先到，找到默认样本并返回
                    this.PrepareResultArrivingSample(results, tube, analyzer, out consistencySample, out consistencyGroup);
                }
                context.ConsistencySample = consistencySample;
                context.Group = consistencyGroup;
                succeed = true;
            }
            finally {
                GenericLogger<TraceLogger>.RecordInfoIf(!succeed, "ConsistencyGroupService.CheckAndProductResultArrivingSample:fail, context is {0}, tube is {1}, analyzer is {2}", context, tube, analyzer);
            }
        }

        /// <summary>
        /// 试图找到指定条件下的样本信息
        /// </summary>
        /// <param name="tube"></param>
        /// <param name="analyzer"></param>
        /// <param name="consistencySample"></param>
        /// <param name="consistencyGroup"></param>
        private void TryFindCorrectSample(ITube tube, IAnalyzer analyzer, out IConsistencySample consistencySample, out IConsistencyGroup consistencyGroup) {
            EventHandler<ConsistencySamplePrepareEventArgs> evtPrepareSample = null;
            consistencyGroup = null;
            consistencySample = null;
            bool succeed = false;
            try {
                var evtArgs = new ConsistencySamplePrepareEventArgs(tube, analyzer);
                evtPrepareSample = this.FindCorrectSample;
                if (null != evtPrepareSample) {
                    evtPrepareSample(this, evtArgs);
                }

                consistencySample = evtArgs.ConsistencySample;
                consistencyGroup = evtArgs.ConsistencyGroup;
                succeed = true;
            }
            finally {
                GenericLogger<TraceLogger>.RecordInfoIf(!succeed, "ConsistencyGroupService.TryFindCorrectSample:fail, consistencySample is {0}, consistencyGroup is {1}, tube is {2}, analyzer is {3}, findCorrrectSampleHandler is {4}", consistencySample, consistencyGroup, tube, analyzer, evtPrepareSample);
            }
        }
        /// <summary>
        /// 准备一个待查询订单的参考样本
        /// </summary>
        /// <param name="createTime"></param>
        /// <param name="query"></param>
        /// <param name="analyzer"></param>
        /// <param name="tube"></param>
        /// <param name="consistencySample"></param>
        /// <param name="consistencyGroup"></param>
        private void PrepareQueryingOrderSample(DateTime createTime, AnalyzerQuery query, IAnalyzer analyzer, ITube tube, out IConsistencySample consistencySample, out IConsistencyGroup consistencyGroup) {
            EventHandler<QueryingConsistencySamplePrepareEventArgs> evtPrepareSample = null;
            consistencyGroup = null;
            consistencySample = null;
            bool succeed = false;
            try {
                var evtArgs = new QueryingConsistencySamplePrepareEventArgs(createTime, query, tube, analyzer);
                evtPrepareSample = this.PrepareQueryingOrderConsistencySample;
                if (null != evtPrepareSample) {
                    var sampleLock = this.GetConsistencySampleLock(query.SampleID);
                    lock (sampleLock) {
                        evtPrepareSample(this, evtArgs);
                    }
                }

                consistencySample = evtArgs.ConsistencySample;
                consistencyGroup = evtArgs.ConsistencyGroup;
                succeed = true;
            }
            finally {
                GenericLogger<TraceLogger>.RecordInfoIf(!succeed, "ConsistencyGroupService.PrepareQueryingOrderSample:fail, consistencySample is {0}, consistencyGroup is {1}, createTime is {2}, query is {3}, analyzer is {4}, tube is {5}, prepareSampleHandler is {6}", consistencySample, consistencyGroup, createTime, query, analyzer, tube, evtPrepareSample);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="results"></param>
        /// <param name="tube"></param>
        /// <param name="analyzer"></param>
        /// <param name="consistencySample"></param>
        /// <param name="consistencyGroup"></param>
        private void PrepareResultArrivingSample(AnalyzerResults results, ITube tube, IAnalyzer analyzer, out IConsistencySample consistencySample, out IConsistencyGroup consistencyGroup) {

            EventHandler<ConsistencyResultArrivingPrepareEventArgs> evtPrepareSample = null;
            consistencyGroup = null;
            consistencySample = null;
            bool succeed = false;
            SampleInfo sampleInfo = null;
            try {
                var evtArgs = new ConsistencyResultArrivingPrepareEventArgs(results, tube, analyzer);
                evtPrepareSample = this.PrepareResultArrivingConsistencySample;
                if (null != evtPrepareSample) {
                    sampleInfo = results.SampleInfo;
                    var sampleLock = this.GetConsistencySampleLock(sampleInfo.SampleID);
                    lock (sampleLock) {
                        evtPrepareSample(this, evtArgs);
                    }
                }

                consistencySample = evtArgs.ConsistencySample;
                consistencyGroup = evtArgs.ConsistencyGroup;
                succeed = true;
            }
            finally {
                GenericLogger<TraceLogger>.RecordInfoIf(!succeed, "ConsistencyGroupService.PrepareResultArrivingSample:fail, consistencySample is {0}, consistencyGroup is {1}, tube is {2}, analyzer is {3}, PrepareResultArrivingConsistencySample is {4}, results is {5}", consistencySample, consistencyGroup, tube, analyzer, this.PrepareResultArrivingConsistencySample, results);
            }
        }
        #endregion
    }
}
