/*
 * Connects the analyzer's instrument channels to its tube and order workflow. Factory methods
 * build a data channel per IVD and an optional control channel, and CloseMultipleChannels shuts
 * them down in parallel. Control-channel callbacks answer carrier order and dispatching queries,
 * handle unloads and rack-cache syncs, and turn device notifications into Analyzer events. When a
 * tube has no started round, the first-round helpers either start one from rack or tube orders by
 * position or hand the tube to event subscribers. Most methods copy their event field into a local
 * and log in a finally block, so the log shows what happened even when a step throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    internal partial class Analyzer : EntityObjectRoot<string>, IAnalyzer
    {
        #region methods
        /// <summary>
        /// Forwards a QC result confirmation to the given data channel and returns that channel's
        /// answer. Both the channel and the result must be non-null. The finally block logs after a
        /// normal return and after an exception; if the channel call throws, isSuccess is still
        /// false when it is logged.
        /// </summary>
        internal bool ConfirmQcrResult(IDataChannel dataChanelHandle, AnalyzerQCResult analyzerQCResult, string innerID, DateTime? testTime)
        {
            if (dataChanelHandle == null)
            {
                throw new ArgumentNullException("dataChanelHandle");
            }
            if (analyzerQCResult == null)
            {
                throw new ArgumentNullException("analyzerQCResult");
            }

            bool isSuccess = false;
            try
            {
                isSuccess = dataChanelHandle.DataCenterConfirmQcrResult(analyzerQCResult, innerID, testTime);
                return isSuccess;
            }
            finally
            {
                // The value logged as createTime is the testTime argument.
                GenericLogger<TraceLogger>.RecordInfo("Analyzer.ConfirmQcrResult:isSuccess is {0}, instrumentSerialNo is {1}, fileNo is {2}, createTime is {3}, innerID is {4}",
                    isSuccess,
                    analyzerQCResult.QualityInfo.InstrumentSerialNo,
                    analyzerQCResult.QualityInfo.FileNo,
                    testTime,
                    innerID);
            }
        }

        /// <summary>
        /// Stop runs before the disposed flag is set, and both happen under the same lock on this,
        /// so other code locking on this sees either both steps or neither.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            lock (this)
            {
                this.Stop();
                this.isDisposed = true;
            }
        }

        /// <summary>
        /// Picks the reexam control channel and its address. The IP comes from the configured
        /// control device when it has a real type. Otherwise it comes from the first IVD in a
        /// reexam-capable series, and ip stays empty when there is none. Returns null when no
        /// control channel is wanted.
        /// </summary>
        protected virtual IControlChannel CreateControlChannel(out String ip)
        {
            IIVD exportIvd = null;
            ip = String.Empty;
            if (this.controlDevice != null && this.controlDevice.ControlDeviceType != ControlDeviceType.None)
            {
                ip = this.controlDevice.IP;
            }
            else
            {
                // exportIvd is only looked up in this branch, so digitalIVDType below is None
                // whenever a control device supplies the IP.
                exportIvd = this.ivds.FirstOrDefault(i => InstrumentSerials.SupportReexamSerial.HasInstrument(i.InstrumentType));
                if (exportIvd != null)
                {
                    ip = exportIvd.IP;
                }
            }

            InstrumentType digitalIVDType = exportIvd == null ? InstrumentType.None : exportIvd.InstrumentType;
            ReexamChannelType channelType = this.ChannelTypeOfReexam;


            // FullControl, Single and Partial all get a CommportControlChannel configured with the
            // channel type. Authorize and any other value yield no control channel, and callers
            // must accept null.
            switch (channelType)
            {
                case ReexamChannelType.FullControl:
                    return new CommportControlChannel(digitalIVDType, channelType);
                case ReexamChannelType.Authorize:
                    return null;
                case ReexamChannelType.Single:
                    return new CommportControlChannel(digitalIVDType, channelType);
                case ReexamChannelType.Partial:
                    return new CommportControlChannel(digitalIVDType, channelType);
                default: return null;
            }
        }

        /// <summary>
        /// Maps the IVD's configured channel type to a new data channel instance. Commport
        /// instruments in the listed series share CommonDataCenterChannel, and other commport
        /// instruments get V1DataCenterChannel. An unrecognised channel type throws
        /// ArgumentException instead of returning null.
        /// </summary>
        protected virtual IDataChannel CreateDataChannel(IIVD ivd)
        {
            switch (ivd.Channel)
            {
                case AnalyzerChannelType.CommportChannel:
                    //BC60平台的新机器使用统一代码
                    if (InstrumentSerials.BC60Serial.HasInstrument(ivd.InstrumentType) ||
                        InstrumentSerials.BC60RVetSerial.HasInstrument(ivd.InstrumentType) ||
                        InstrumentSerials.BC68PlusSerial.HasInstrument(ivd.InstrumentType) ||
                        InstrumentSerials.CRPSerial.HasInstrument(ivd.InstrumentType)||
                        InstrumentSerials.BC75Serial.HasInstrument(ivd.InstrumentType)||
                        InstrumentSerials.A1cSerial.HasInstrument(ivd.InstrumentType))
                    {
                        return new CommonDataCenterChannel();
                    }
                    else
                    {
                        return new V1DataCenterChannel();
                    }
                case AnalyzerChannelType.LisChannel:
                    return new LisDataChannel();
                case AnalyzerChannelType.HemaChannel:
                    return new HemaDataChannel(ivd);
                case AnalyzerChannelType.CellaVisionChannel:
                    return new CellaVisionDataChannel();
                default:
                    throw new ArgumentException("not support channel");
            }
        }

        /// <summary>
        /// True when the order time lies within the given work day, as decided by WorkDay.Contains.
        /// </summary>
        private static bool IsTubeOrderUpToDate(WorkDay day, DateTime tubeOrderTime)
        {
            return day.Contains(tubeOrderTime);
        }

        /// <summary>
        /// Fills in a missing item type on an analyzer result. It returns true only when it had to
        /// set the type.
        /// </summary>
        private static bool FitProjectType(AnalyzerResult result)
        {
            SampleInfo sampleInfo = result.SampleInfo;

            if (sampleInfo.ItemType != ItemType.None)
            {
                return false;
            }

            // A result that names no item type is a blood sample, retic or not. This mutates the
            // result's SampleInfo. Results that name their type are left untouched and return false.
            sampleInfo.ItemType = ItemType.Blood;

            return true;
        }


        /// <summary>
        /// Closes every data channel and disposes the control handle, each on its own task, and
        /// blocks until all of them finish. Either argument may be null and is then skipped. With
        /// nothing to close, WaitAll gets an empty array and returns at once. A fault in any task
        /// surfaces from Task.WaitAll as an AggregateException.
        /// </summary>
        private static void CloseMultipleChannels(IEnumerable<IDataChannel> channels, IControlChannel controlHandle)
        {
            List<Task> tasks = new List<Task>();
            if (channels != null)
            {
                tasks.AddRange(channels.Select(c => Task.Factory.StartNew(c.Close)));
            }
            if (controlHandle != null)
            {
                tasks.Add(Task.Factory.StartNew(controlHandle.Dispose));
            }

            Task.WaitAll(tasks.ToArray());
        }

        /// <summary>
        /// Finds the data channel registered for an instrument serial number. The IVD lookup and
        /// the dictionary read both happen under the lock on this. Returns null when no IVD has
        /// that serial or when no handle is stored under its key.
        /// </summary>
        private IDataChannel GetDataCenterHandle(string instrumentSerialNo)
        {
            lock (this)
            {
                IIVD ivd = this.IVDs.FirstOrDefault(i => i.SerialNo == instrumentSerialNo);
                if (ivd == null)
                {
                    return null;
                }

                string key = GetHandleKey(ivd);
                return this.ivdsHandleDic.ContainsKey(key) ? this.ivdsHandleDic[key] : null;
            }
        }

        /// <summary>
        /// Returns the first tube order, in list order, that matches the sample and is still
        /// unanalysed and created within the work day. The day is half-open: StartTime is included
        /// and EndTime is excluded. A matching SampleID is enough. When the sample ID is invalid,
        /// an order can also match by position, and then tube number and rack number must both be
        /// present on each side and equal. Example: an invalid ID with tubeNO 3 on a rack with
        /// Number 12 matches an order with TubeNO 3 and RackNO 12 created that day. Returns null
        /// when nothing matches.
        /// </summary>
        private ITubeOrder FilterTubeOrder(string sampleID, RackCode rack, int? tubeNO, WorkDay day)
        {
            ITubeOrder matchedTubeOrder = this.tubeOrders.FirstOrDefault(
                p =>
                    (p.SampleID == sampleID ||
                     (SampleDataHelper.IsSampleInvalid(sampleID) &&
                      tubeNO != null &&
                      p.TubeNO != null &&
                      tubeNO.Value == p.TubeNO.Value &&
                      p.RackNO != null &&
                      rack != null &&
                      p.RackNO.Value == rack.Number
                     )) &&
                    (
                        p.IsAnalysed == false &&
                        p.CreateTime >= day.StartTime &&
                        p.CreateTime < day.EndTime
                    )

                );
            return  matchedTubeOrder;
        }

        /// <summary>
        /// Converts each parameter in place to the current display unit. The loop goes on after a
        /// failed conversion, so every parameter gets its try, and a single log line is written if
        /// any of them failed. Null parameters return without converting or logging.
        /// </summary>
        private void ConvertParametersUnit(Parameters parameters)
        {
            bool isSuccess = true;
            try
            {
                if (parameters == null)
                {
                    return;
                }

                Dictionary<string, string> unitDic = UnitContext.Instance.CurrentParamUnit;
                foreach (ParamObject param in parameters)
                {
                    bool isConvertSuccess = UnitConvertor.ConvertParamToCurrentUnit(param, unitDic);
                    // Once false, isSuccess stays false. ConvertParamToCurrentUnit is still called
                    // for the remaining parameters.
                    isSuccess = isSuccess && isConvertSuccess;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "Analyzer.ConvertParametersUnit fail,paramters is {0}", parameters);
            }
        }


        /// <summary>
        /// Asks the tube whether the query needs a sample relation. Only if it does,
        /// relateSampleToTube is raised. The return value says the event was raised, not what the
        /// subscribers did with it. The finally logs when a relation was needed or when no
        /// subscriber was attached.
        /// </summary>
        private bool TryRelateSample(AnalyzerQuery query, Tube tube)
        {
            EventHandler<AnalyzerRelateSampleToTubeEventArgs> handler = null;

            bool needRelateSample = false;
            try
            {
                // The handler is read before the check so the log can report whether any
                // subscriber existed, even on the early-return path.
                handler = this.relateSampleToTube;
                tube.VerifyRelatedSample(query, out needRelateSample);
                if (needRelateSample == false)
                {
                    return false;
                }

                DelegateHelper.RaiseEvent(handler, this, new AnalyzerRelateSampleToTubeEventArgs(query, tube));
                return true;
            }
            finally
            {
                bool isUnexpected = handler == null;
                GenericLogger<TraceLogger>.RecordInfoIf(
                    needRelateSample || isUnexpected,
                    "Analyzer.TryRelateSample:related sample changed or unexpected, query is {0}, tube is {1}, relatedHandler is {2}, needRelateSample is {3}.",
                    query,
                    tube,
                    handler,
                    needRelateSample);
            }
        }

        /// <summary>
        /// Passes an instrument's direct counting order, with its tube, to ivdDirectOrder
        /// subscribers. With no subscribers the event is dropped and the finally logs it as
        /// unexpected.
        /// </summary>
        private void RaiseIvdDirectOrder(string instrumentName, DataTransNativeMethods.EvtCommonStartcounting evt, ITube tube)
        {
            EventHandler<AnalyzerIvdDirectOrderEventArgs> handler = null;
            try
            {
                // Copying the event field to a local means the delegate that is invoked is the
                // same one that was null-checked.
                handler = this.ivdDirectOrder;
                if (handler == null)
                {
                    return;
                }
                handler(this, new AnalyzerIvdDirectOrderEventArgs(instrumentName, evt, tube));
            }
            finally
            {
                bool isUnexpected = handler == null;
                GenericLogger<TraceLogger>.RecordInfoIf(
                    isUnexpected,
                    "Analyzer.IvdDirectOrder:unexpected, instrumentName is {0}, evt is {1}, tube is {2}, handler is {3}.",
                    instrumentName,
                    evt,
                    tube,
                    handler);
            }
        }

        /// <summary>
        /// Position-based counterpart of TryStartFirstRound. It only acts on a tube with no started
        /// rounds and always goes through the by-position relation event, whatever the sample ID.
        /// True means a start was attempted.
        /// </summary>
        private bool TryStartFirstRoundByPosition(AnalyzerQuery query, Tube tube)
        {
            bool needStartFirstRound = false;
            try
            {
                needStartFirstRound = !tube.HasStartedRounds;
                if (needStartFirstRound == false)
                {
                    return false;
                }
                this.StartNormalFirstRoundByPosition(query, tube);

                return true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    needStartFirstRound,
                    "Analyzer.TryStartFirstRound:finished, query is {0}, tube is {1}, needStartFirstRound is {2}.",
                    query,
                    tube,
                    needStartFirstRound);
            }

        }

        /// <summary>
        /// Starts the first analysis round only for a tube that has no started rounds yet. It
        /// returns false, without side effects, for a tube that is already running.
        /// </summary>
        private bool TryStartFirstRound(AnalyzerQuery query, Tube tube, SampleAnalyzeSpecification specification)
        {
            bool needStartFirstRound = false;
            try
            {
                needStartFirstRound = !tube.HasStartedRounds;
                if (needStartFirstRound == false)
                {
                    return false;
                }

                // Samples without a usable ID get their test items from rack or tube orders by
                // position. Valid IDs are handed to the relateSampleToTube subscribers. True means a start was
                // attempted, not that a round actually began.
                bool isInvalidSampleInput = SampleDataHelper.IsSampleInvalid(query.SampleID);
                if (isInvalidSampleInput)
                {
                    this.StartInvalidFirstRound(query, tube, specification);
                }
                else
                {
                    this.StartNormalFirstRound(query, tube);
                }

                return true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(needStartFirstRound, "Analyzer.TryStartFirstRound:finished, query is {0}, tube is {1}.", query, tube);
            }
        }

        /// <summary>
        /// Hands the tube to relateSampleToTubeByPosition subscribers. It returns false without
        /// raising when there are none. The tube's round state before and after the event is logged
        /// whatever the outcome.
        /// </summary>
        private bool StartNormalFirstRoundByPosition(AnalyzerQuery query, Tube tube)
        {
            bool hasStartedRoundOld = false;
            bool hasStartedRoundNew = false;
            EventHandler<AnalyzerRelateSampleToTubeEventArgs> relatedHandler = null;
            try
            {
                hasStartedRoundOld = tube.HasStartedRounds;

                relatedHandler = this.relateSampleToTubeByPosition;
                if (relatedHandler == null)
                {
                    return false;
                }

                // Success is read back from the tube after the event. It is true only if a relateSampleToTubeByPosition
                // subscriber actually started a round.
                DelegateHelper.RaiseEvent(relatedHandler, this, new AnalyzerRelateSampleToTubeEventArgs(query, tube));

                hasStartedRoundNew = tube.HasStartedRounds;
                return hasStartedRoundNew;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "Analyzer.StartNormalFirstRoundByPosition:finished, query is {0}, tube is {1}, hasStartedRoundOld is {2}, hasStartedRoundNew is {3}, relatedHandler is {4}.",
                    query,
                    tube,
                    hasStartedRoundOld,
                    hasStartedRoundNew,
                    relatedHandler);
            }

        }

        /// <summary>
        /// Sends the dispatching update to the reexam control channel if one exists. The channel's
        /// own reply comes back through realCmuAckInfo, which is null without a channel. The return
        /// value is Success in every case, so callers that need the device's answer must read the
        /// out parameter.
        /// </summary>
        private Libcommport.AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo? UpdateTubeDispatchingInfo(
            Libcommport.AutoExamChannelNativeMethods.CmdUpdateTubeDispatchingInfo cmd,
            IControlChannel reexamControlHandle,
            out Libcommport.AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo? realCmuAckInfo)
        {

            realCmuAckInfo = reexamControlHandle == null
                                 ? null
                                 : reexamControlHandle.UpdateTubeDispatchingInfo(cmd);
            return Libcommport.AutoExamChannelNativeMethods.AckUpdateTubeDispatchingInfo.Success;
        }

        /// <summary>
        /// Same flow as StartNormalFirstRoundByPosition, but raises relateSampleToTube for samples
        /// whose ID is valid.
        /// </summary>
        private bool StartNormalFirstRound(AnalyzerQuery query, Tube tube)
        {
            bool hasStartedRoundOld = false;
            bool hasStartedRoundNew = false;
            EventHandler<AnalyzerRelateSampleToTubeEventArgs> relatedHandler = null;
            try
            {
                hasStartedRoundOld = tube.HasStartedRounds;

                relatedHandler = this.relateSampleToTube;
                if (relatedHandler == null)
                {
                    return false;
                }

                // As in the by-position variant, the result reflects whether a relateSampleToTube subscriber
                // started a round on the tube.
                DelegateHelper.RaiseEvent(relatedHandler, this, new AnalyzerRelateSampleToTubeEventArgs(query, tube));

                hasStartedRoundNew = tube.HasStartedRounds;
                return hasStartedRoundNew;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "Analyzer.StartNormalFirstRound:finished, query is {0}, tube is {1}, hasStartedRoundOld is {2}, hasStartedRoundNew is {3}, relatedHandler is {4}.",
                    query,
                    tube,
                    hasStartedRoundOld,
                    hasStartedRoundNew,
                    relatedHandler);
            }
        }

        /// <summary>
        /// Starts a round for a sample without a usable ID, using the orders valid in the tube's
        /// dispatch work day and its rack and tube position. The order of precedence is a special
        /// rack order, then a tube order, then an ordinary rack order. Returns false when none is
        /// found, and the tube is then left unchanged.
        /// </summary>
        private bool StartInvalidFirstRound(AnalyzerQuery query, Tube tube, SampleAnalyzeSpecification specification)
        {
            OrderResult orderResult = null; ;
            try
            {
                // The work day comes from the tube's dispatch time, not the current time, so a
                // tube dispatched late in one day still matches that day's orders.
                WorkDay thisDay = WorkDayHelper.ComputeWorkDay(tube.DispatchTime);
                TubePosition position = tube.Position;
                orderResult = this.QueryUsableOrder(thisDay, query.SampleID, position.RackCode, position.TubeID);
                RackOrder rackOrder = orderResult == null ? null : orderResult.RackOrder;
                ITubeOrder tubeOrder = orderResult == null ? null : orderResult.TubeOrder;
                List<Tube> impactingTubes = new List<Tube>();

                RerunDevicePolicy devicePolicy = RerunDevicePolicy.Unlimit; ;
                bool dilute = false;
                bool multiQuantity = false;

                // Each branch builds the same TestItems defaults: unlimited rerun devices, no
                // dilution, no multiple quantity, default item source. Only the source of the
                // analyse-item string differs. AddExtraSmearMode may then add a smear mode
                // according to the specification.
                if (rackOrder != null && rackOrder.IsSpecial)
                {
                    TestItems items = new TestItems() { RemainTestItems = AnalyzeModeWords.SplitMode(rackOrder.AnalyseItems).ToList<String>(), DevicePolicy = devicePolicy, Dilute = dilute, MultiQuantity = multiQuantity, Extra = new TestItemsExtra(ItemSource.Default) };
                    AnalyzeHelper.AddExtraSmearMode(items, specification);
                    tube.StartNewRound(items, impactingTubes, false);
                    return true;
                }
                else if (tubeOrder != null)
                {

                    TestItems items = new TestItems() { RemainTestItems = AnalyzeModeWords.SplitMode(tubeOrder.AnalyseItems).ToList<String>(), DevicePolicy = devicePolicy, Dilute = dilute, MultiQuantity = multiQuantity, Extra = new TestItemsExtra(ItemSource.Default) };
                    AnalyzeHelper.AddExtraSmearMode(items, specification);
                    tube.StartNewRound(items, impactingTubes, false);

                    return true;
                }
                else if (rackOrder != null)
                {
                    TestItems items = new TestItems() { RemainTestItems = AnalyzeModeWords.SplitMode(rackOrder.AnalyseItems).ToList<String>(), DevicePolicy = devicePolicy, Dilute = dilute, MultiQuantity = multiQuantity, Extra = new TestItemsExtra(ItemSource.Default) };
                    AnalyzeHelper.AddExtraSmearMode(items, specification);
                    tube.StartNewRound(items, impactingTubes, false);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "Analyzer.StartInvalidFirstRound:finished, query is {0}, tube is {1}, order is {2}).",
                    query,
                    tube,
                    orderResult);
            }
        }

        /// <summary>
        /// Wraps the two-argument PrepareTube, discarding its impactsTube result, and logs only
        /// when no tube comes back.
        /// </summary>
        private Tube PrepareTube(AnalyzerQuery query)
        {
            Tube tube = null;
            bool isSuccess = false;
            try
            {
                TubePosition position = query.TubePosition;
                bool impactsTube = false;
                tube = this.PrepareTube(query, out impactsTube);
                isSuccess = tube != null;

                return tube;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "Analyzer.PrepareTube:fail, query is {0}, tube is {1}, isSuccess is {2}.",
                    query,
                    tube,
                    isSuccess
                );
            }
        }

        /// <summary>
        /// Completes a query in place. InstrumentName is set from the IVD with the matching serial
        /// number, or to an empty string if there is none, and a missing ProjectType becomes Blood.
        /// </summary>
        private void FitAnalyzerQuery(AnalyzerQuery query)
        {
            IIVD ivdFound = null;
            try
            {
                if (query == null)
                {
                    return;
                }

                // Ivd name
                string instrumentSerialNo = query.InstrumentSerialNo;
                ivdFound = this.IVDs.FirstOrDefault(i => i.SerialNo == instrumentSerialNo);
                query.InstrumentName = ivdFound == null ? String.Empty : ivdFound.Name;

                // ProjectType: follow protocol
                if (query.ProjectType == ItemType.None)
                {
                    query.ProjectType = ItemType.Blood;
                }

            }
            finally
            {
                // A null query also reaches this log, since ivdFound stays null on that path.
                GenericLogger<TraceLogger>.RecordInfoIf(ivdFound == null, "Analyzer.FitAnalyzerQuery:unexpected, query is {0}, ivdFound is {1}.", query, ivdFound);
            }
        }

        /// <summary>
        /// Marks the analyzer as auto-authorized. The flag is read and set under the lock, so only
        /// the call that changes it from false to true raises autoAuthorize, and later
        /// notifications are only logged. The event is raised after the lock is released.
        /// </summary>
        private void OnControlDeviceAutoAuthorize(object sender, AutoAuthorizeEventArgs e)
        {
            EventHandler handler = null;
            bool isAutoAuthorizedOld = false;
            try
            {
                handler = this.autoAuthorize;
                lock (this)
                {
                    isAutoAuthorizedOld = this.isAutoAuthorized;
                    this.isAutoAuthorized = true;
                }
                if (!isAutoAuthorizedOld)
                {
                    DelegateHelper.RaiseEvent(handler, this);
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Analyzer.OnControlDeviceAutoAuthorize:, sender is {0}, e is {1}, handler is {2}, isAutoAuthorizedOld is {3}.", sender, e, handler, isAutoAuthorizedOld);
            }
        }

        /// <summary>
        /// Answers the control channel's carrier order query, but only when that channel is the
        /// active auto-exam handle. Query_ALL replies with every factory rack order. Query_SINGLE
        /// replies with one order built from the command, whose analyse items are copied from the
        /// stored rack order with the same code, or left empty. Any other query type replies with
        /// an empty list.
        /// </summary>
        private void OnQueryCarrierOrders(object sender, QueryCarrierOrdersEventArgs e)
        {
            IControlChannel ctlChannel = sender as IControlChannel;
            bool isActive = false;
            bool replyRes = false;
            bool isSuccess = false;

            try
            {
                isActive = IsActiveAutoExamHandle(ctlChannel);
                if (isActive == false)
                {
                    return;
                }

                Libcommport.AutoExamChannelNativeMethods.CmdQueryCarrierOrders queryCarrierInfo = e.Cmd;
                List<RackOrder> rackOrders = new List<RackOrder>();

                switch (queryCarrierInfo.QueryOrderType)
                {
                    case Libcommport.AutoExamChannelNativeMethods.QueryOrderType.Query_ALL:
                        rackOrders = this.RackOrders.Where(o => o.RackType == RackType.Factory).ToList();
                        break;
                    case Libcommport.AutoExamChannelNativeMethods.QueryOrderType.Query_SINGLE:
                        rackOrders.Add(NativeAutoExamConvertor.ToFillingRackOrder(queryCarrierInfo));

                        RackOrder ro = QueryRackOrder(rackOrders[0].Code);
                        rackOrders[0].AnalyseItems = ro == null ? string.Empty : ro.AnalyseItems;
                        break;
                }

                var outInfo = NativeAutoExamConvertor.ToAckCarrierOrders(rackOrders);
                replyRes = ctlChannel.ReplyCarrierOrders(outInfo);

                isSuccess = replyRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "Analyzer.OnQueryCarrierOrders:fail, sender is {0}, e is {1}, isActive is {2}, replyRes is {3}.",
                    sender,
                    e,
                    isActive,
                    replyRes);
            }
        }

        /// <summary>
        /// Answers the control channel's query for a carrier's tube dispatching info, again only
        /// for the active auto-exam handle. Each of the first TubeCount entries in the command is
        /// looked up in order, so reply position i belongs to command tube i. The reply always
        /// carries an OK status, with the tube count taken from the command.
        /// </summary>
        private void OnControlDeviceQueryCarrierDispatchingInfo(object sender, QueryCarrierDispatchingInfoEventArgs e)
        {
            IControlChannel ctlChannel = sender as IControlChannel;
            bool isActive = false;
            int findTubeFailCount = 0;
            bool replyRes = false;
            bool isSuccess = false;

            try
            {
                isActive = IsActiveAutoExamHandle(ctlChannel);

                if (isActive == false)
                {
                    return;
                }

                Libcommport.AutoExamChannelNativeMethods.CmdQueryCarrierDispatchingInfo qcd = e.Cmd;
                int carrierTubeCount = qcd.TubeCount;
                List<Libcommport.AutoExamChannelNativeMethods.TubeDispatchingInfo> resultInfos = new List<Libcommport.AutoExamChannelNativeMethods.TubeDispatchingInfo>();

                for (int i = 0; i < carrierTubeCount; i++)
                {
                    resultInfos.Add(this.QueryDispatchingInfo(qcd.TubeInfos[i]));
                }

                Libcommport.AutoExamChannelNativeMethods.AckQueryCarrierDispatchingInfo ctli = Libcommport.AutoExamChannelNativeMethods.AckQueryCarrierDispatchingInfo.Empty;

                ctli.St = Libcommport.CommportGenericNativeDefine.CommonValue.COMMONVALUE_OK;

                ctli.TubeCount = carrierTubeCount;
                ctli.TubeDispatchingInfos = resultInfos.ToArray();

                replyRes = ctlChannel.ReplyCarrierDispatchingInfo(ctli);
                isSuccess = replyRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "Analyzer.OnControlDeviceQueryCarrierDispatchingInfo:fail, handle is {0}, isActive is {1}, findTubeFailCount is {2}, replyRes is {3}, isSuccess is {4}.",
                    ctlChannel, isActive, findTubeFailCount, replyRes, isSuccess);
            }
        }

        /// <summary>
        /// Handles a carrier unload. The tube info is fitted and the tubes are dispatched before
        /// the active-handle check, so this local bookkeeping happens even for a non-active
        /// channel. Only raising carrierUnmounted depends on the channel being active and on there
        /// being subscribers.
        /// </summary>
        private void OnControlDeviceCarrierUnmounted(object sender, CarrierUnmountEventArgs e)
        {
            IControlChannel ctlChannel = sender as IControlChannel;
            bool isActive = false;
            EventHandler<CarrierUnmountEventArgs> handler = null;
            bool isSuccess = false;
            try
            {
                // The fitted event data is written back into e, so carrierUnmounted subscribers
                // get the corrected tube info, not the raw device data.
                e.Evt = this.FitTubeInfoWhenUnload(e.Evt);
                DispatchTubeWhenUnload(e.Evt);
                isActive = IsActiveAutoExamHandle(ctlChannel);
                if (isActive == false)
                {
                    return;
                }
                handler = this.carrierUnmounted;
                if (handler == null)
                {
                    return;
                }
                handler(this, e);
                isSuccess = handler != null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "Analyzer.OnControlDeviceCarrierUnmounted:fail, sender is {0}, e is {1}, handler is {2}, isActive is {3}, handler is {4}.", sender, e, handler, isActive, handler);
            }

        }

        /// <summary>
        /// Processes a rack-cache sync from the control device in a fixed order. It prepares a tube
        /// for each sync query, raises SynchronizeTube for the affected tubes, forwards the sync to
        /// the control device, marks the unresolved tubes resolved and notifies about them, and
        /// finally raises rackCacheDispatched. Exceptions that are not critical are logged and
        /// swallowed, so a failure part-way stops the remaining steps without reaching the sender.
        /// </summary>
        private void OnControlDeviceHandleSynRackCache(object sender, SynRackCacheEventsArgs e)
        {
            EventHandler<AnalyzerTubeEventArgs> tubeDispatchedHandler = null;
            EventHandler rackCacheDispatchedHandler = null;
            bool isSuccess = false;
            try
            {
                if (e == null)
                {
                    return;
                }
                tubeDispatchedHandler = this.SynchronizeTube;

                List<Tube> allPreparedTubes = new List<Tube>();
                List<Tube> tubesToResolve = new List<Tube>();

                foreach (AnalyzerQuery analyzerQuery in this.GetRackCacheSynQueryInfo(e))
                {
                    bool impactsTube = false;
                    Tube tube = this.PrepareTube(analyzerQuery, out impactsTube);
                    // Only tubes that PrepareTube reports as affected, and that have a valid
                    // sample ID, are announced through SynchronizeTube.
                    if (impactsTube)
                    {
                        if (!SampleDataHelper.IsSampleInvalid(analyzerQuery.SampleID))
                        {
                            allPreparedTubes.Add(tube);
                        }
                    }

                    if (tube.ResolvedState == ResolvedState.UnResolved)
                    {
                        tubesToResolve.Add(tube);
                    }
                }

                if (tubeDispatchedHandler != null)
                {
                    // The handler check uses the local copy, but each raise reads the
                    // SynchronizeTube field again.
                    allPreparedTubes.ForEach(n => DelegateHelper.RaiseEvent(this.SynchronizeTube, this, new AnalyzerTubeEventArgs(n)));
                }

                if (controlDevice != null)
                {
                    controlDevice.NotifySynRackCache(sender as IControlChannel, e.Info);
                }

                ResolvedState oriResolvedState = ResolvedState.UnResolved;
                // Each Resolve call writes its previous state into the same variable, and that
                // value is not used afterwards.
                tubesToResolve.ForEach(n => this.Resolve(n, out oriResolvedState, ResolvedState.Resolved));

                this.BeginNotifyTubesResolved(tubesToResolve);

                rackCacheDispatchedHandler = this.rackCacheDispatched;
                if (rackCacheDispatchedHandler != null)
                {
                    DelegateHelper.RaiseEvent(rackCacheDispatchedHandler, this);
                }
                // isSuccess, and so a clean log, requires subscribers on both events, even when
                // the sync itself went through.
                isSuccess = rackCacheDispatchedHandler != null && tubeDispatchedHandler != null;
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "Analyzer.OnControlDeviceHandleSynRackCache:fail, tubeDispatchedHandler is {0}, rackCacheDispatchedHandler is {1}",
                                             tubeDispatchedHandler,
                                             rackCacheDispatchedHandler);
            }
        }
        #endregion
    }
}
