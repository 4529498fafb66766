/*
 * Keeps the process-wide set of active analyzers and drives their start, stop and replacement. It
 * also turns raw network-detection records into AnalyzerInfo descriptions of analyzers and their
 * IVDs. Callers reach the single object through Instance, hand it a list with Initialize, start
 * every analyzer with Activate, stop them with UnActivate and empty the list with Uninitialize,
 * which stops nothing itself, so UnActivate must come first. RenewAnalyzers swaps in a new set
 * between two events, and the lookups scan the shared activeAnalyzers list under a lock on the
 * instance. ArrangeIvdInfo sorts detected nodes into TRANSAGENCY, LABEXPERT (DMU) and single-IVD
 * groups, binds them to CAL control devices by IP, then names every device and IVD from resource
 * strings.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.Libcommport;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Singleton: the constructor is private, so the static field below is the only object, and
    /// every caller shares its analyzer list and data directory.
    /// </summary>
    public class AnalyzerActivateService : IAnalyzerActivateService
    {
        /// <summary>
        /// Created once, when the type is initialized; Instance hands out this same object for the
        /// life of the process.
        /// </summary>
        private static AnalyzerActivateService instance = new AnalyzerActivateService();

        /// <summary>
        /// The current analyzer set. Writers never edit it in place; they assign a new list under
        /// lock(this), so a reader holding the lock always sees one whole set.
        /// </summary>
        private List<IAnalyzer> activeAnalyzers = new List<IAnalyzer>();
        /// <summary>
        /// Directory passed to each analyzer's Start call and used as the base of
        /// GetHemaAnalyzerDataDirPath. Initialize turns null into an empty string, so it is never
        /// null.
        /// </summary>
        private string dataDirectoryPath = string.Empty;

        private AnalyzerActivateService()
        {
        }

        /// <summary>
        /// Raised by RenewAnalyzers with a copy of the outgoing analyzers, before any of them is
        /// stopped.
        /// </summary>
        public event EventHandler<RenewingAnalyzersEventArgs> AnalyzersRenewing;

        /// <summary>
        /// Raised by RenewAnalyzers after the new analyzers have been started and stored as the
        /// active set.
        /// </summary>
        public event EventHandler AnalyzersRenewed;

        /// <summary>
        /// Raised only through NotifyResetAnalyzersStatus; this class never raises it on its own.
        /// </summary>
        public event EventHandler AnalyzersStatusReset;

        public static IAnalyzerActivateService Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Returns a new list copied under the lock. A caller can iterate or change it without
        /// holding the lock, and a later swap of activeAnalyzers does not affect it.
        /// </summary>
        public List<IAnalyzer> Analyzers
        {
            get
            {
                lock (this)
                {
                    return activeAnalyzers.ToList();
                }
            }
        }

        /// <summary>
        /// Same copying rule as Analyzers, keeping only analyzers whose IsAutoSystem flag is set;
        /// the result is empty when none are.
        /// </summary>
        public List<IAnalyzer> AutoExamAnalyzers
        {
            get
            {
                lock (this)
                {
                    return activeAnalyzers.Where(a => a.IsAutoSystem).ToList();
                }
            }
        }

        /// <summary>
        /// Builds a fresh list on each call, holding each instrument type once in the order first
        /// met. For example, analyzer A with IVDs of types T1 and T2 and analyzer B with T2 gives
        /// [T1, T2].
        /// </summary>
        public List<InstrumentType> InstrumentTypes
        {
            get
            {
                lock (this)
                {
                    List<InstrumentType> instrumentTypes = new List<InstrumentType>();
                    // The lock is held for the whole scan, so a concurrent RenewAnalyzers or
                    // Uninitialize cannot replace the list halfway through.
                    foreach (var analyzer in activeAnalyzers)
                    {
                        foreach (var ivd in analyzer.IVDs)
                        {
                            if (!instrumentTypes.Contains(ivd.InstrumentType))
                            {
                                instrumentTypes.Add(ivd.InstrumentType);
                            }
                        }
                    }

                    return instrumentTypes;
                }
            }
        }

        /// <summary>
        /// Only records the analyzers and the data directory; nothing is started until Activate. A
        /// null list throws before the try block, so that exception is neither logged nor turned
        /// into false.
        /// </summary>
        public bool Initialize(IList<IAnalyzer> analyzers, string dataDirPath)
        {
            if (analyzers == null)
            {
                throw new ArgumentNullException("analyzers");
            }

            try
            {
                lock (this)
                {
                    // Copies the caller's list, so later changes the caller makes to it do not
                    // change the active set.
                    activeAnalyzers = new List<IAnalyzer>(analyzers);
                    // Null becomes an empty string, keeping the field usable by Path.Combine and
                    // by the analyzers' Start calls.
                    dataDirectoryPath = string.IsNullOrEmpty(dataDirPath) ? string.Empty : dataDirPath;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Failures are logged; only exceptions that ExceptionHelper.IsCritialException
                // flags are rethrown, and all others become a false return.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;                
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AnalyzerActivateService.Initialize:finished");
            }
        }

        /// <summary>
        /// Starts every analyzer in the current set with the stored data directory. It returns true
        /// only when each Start call reports success, and also returns true for an empty set.
        /// </summary>
        public bool Activate()
        {
            bool activateRet = false;
            bool isSuccess = false;
            try
            {
                // Analyzers is read through the property, so the start loop works on a copy taken
                // under the lock rather than on the live field.
                activateRet = StartAnalyzers(Analyzers, dataDirectoryPath);

                isSuccess = activateRet;
                return isSuccess;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AnalyzerActivateService.Activate:finished, activateRet is {0}, isSuccess is {1}.", activateRet, isSuccess);
            }
        }

        /// <summary>
        /// Stops every active analyzer in parallel and returns true only when every Stop call
        /// returns true. The list itself is kept; Uninitialize clears it.
        /// </summary>
        public bool UnActivate()
        {
            bool unActivateRes = false;
            bool isSuccess = false;
            try
            {
                // The live field is passed directly, not a copy taken under the lock as Activate
                // does.
                unActivateRes = StopAnalyzers(activeAnalyzers);

                isSuccess = unActivateRes;
                return isSuccess;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AnalyzerActivateService.UnActivate:finished, unActivateRes is {0}, isSuccess is {1}.", unActivateRes, isSuccess);
            }
        }

        /// <summary>
        /// Replaces the active analyzers: announce, stop the old set, start the new one, store it,
        /// announce again. The combined success is only logged, never returned, and exceptions are
        /// not caught here, so they reach the caller after the log line in finally.
        /// </summary>
        public void RenewAnalyzers(IList<IAnalyzer> newAnalyzers)
        {
            if (newAnalyzers == null)
            {
                throw new ArgumentNullException("newAnalyzers");
            }

            // Both handlers are read once, so subscribers added or removed while the renewal runs
            // do not change which handlers are called.
            var analyzersRenewingHandler = AnalyzersRenewing;
            var analyzersRenewedHandler = AnalyzersRenewed;
            bool stopRes = false;
            bool startRes = false;
            // True when either event has no subscriber; it is only written to the trace log.
            bool unexpected = analyzersRenewingHandler == null || analyzersRenewedHandler == null;
            bool isSuccess = false;

            try
            {
                IList<IAnalyzer> cloneActiveAnalyzers = null;
                lock (this)
                {
                    // A copy is taken under the lock so the handlers and StopAnalyzers see a list
                    // that cannot change under them.
                    cloneActiveAnalyzers = new List<IAnalyzer>(activeAnalyzers);
                }

                // Subscribers are told before anything stops, and they receive the copied list of
                // the analyzers about to be stopped.
                DelegateHelper.RaiseEvent(analyzersRenewingHandler, this, new RenewingAnalyzersEventArgs(cloneActiveAnalyzers));

                // The old set is stopped before the new one starts. An analyzer in both lists is
                // therefore stopped and then started again.
                stopRes = StopAnalyzers(cloneActiveAnalyzers);
                startRes = StartAnalyzers(newAnalyzers, dataDirectoryPath);
                // The stored set changes only after all Start calls return. Until then, readers of
                // Analyzers still get the old analyzers.
                lock (this)
                {
                    activeAnalyzers = new List<IAnalyzer>(newAnalyzers);
                }

                DelegateHelper.RaiseEvent(analyzersRenewedHandler, this);

                // Success needs both phases; for example, every Stop succeeding but one Start
                // failing gives false, which only shows up in the log.
                isSuccess = stopRes && startRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AnalyzerActivateService.RenewAnalyzers:finished, analyzersRenewingHandler is {0}, analyzersRenewedHandler is {1}, stopRes is {2}, startRes is {3}, unexpected is {4}, isSuccess is {5}.", analyzersRenewingHandler, analyzersRenewedHandler, stopRes, startRes, unexpected, isSuccess);
            }
        }

        /// <summary>
        /// Lets other code raise AnalyzersStatusReset through this service; no state here is
        /// changed.
        /// </summary>
        public void NotifyResetAnalyzersStatus()
        {
            DelegateHelper.RaiseEvent(AnalyzersStatusReset, this);
        }

        /// <summary>
        /// Empties the active set and always returns true. The analyzers are not stopped here and
        /// dataDirectoryPath is kept, so UnActivate has to run first if they are still running.
        /// </summary>
        public bool Uninitialize()
        {
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    activeAnalyzers = new List<IAnalyzer>();
                }

                isSuccess = true;
                return isSuccess;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("AnalyzerActivateService.Uninitialize:finished");
            }
        }
        /// <summary>
        /// Scans analyzers in list order and each analyzer's IVDs in order, returning the analyzer
        /// that owns the first IVD whose serial number matches exactly (ordinal, case-sensitive).
        /// Null or empty input returns null without a log line; a miss returns null and is logged.
        /// </summary>
        public IAnalyzer GetAnalyzerByInstrumentSerialNo(string instrumentSerialNo)
        {
            if (string.IsNullOrEmpty(instrumentSerialNo))
            {
                return null;
            }
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    // Two analyzers holding IVDs with the same serial number are not detected; the
                    // earlier one in the list wins.
                    foreach (var analyzer in activeAnalyzers)
                    {
                        foreach (var ivd in analyzer.IVDs)
                        {
                            if (ivd.SerialNo == instrumentSerialNo)
                            {
                                isSuccess = true;
                                return analyzer;
                            }
                        }
                    }

                    return null;
                }
            }
            finally
            {
                // Only misses are logged; isSuccess is set just before a successful return, so a
                // found analyzer leaves no trace entry.
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "AnalyzerActivateService.GetAnalyzerByInstrumentSerialNo:fail, instrumentSerialNo is {0}.", instrumentSerialNo);
            }
        }

        /// <summary>
        /// Same two-level scan as GetAnalyzerByInstrumentSerialNo, but it returns the matching IVD
        /// itself instead of the analyzer that owns it.
        /// </summary>
        public IIVD GetIVD(string instrumentSerialNo)
        {
            if (string.IsNullOrEmpty(instrumentSerialNo))
            {
                return null;
            }
            bool isSuccess = false;
            try
            {
                lock (this)
                {
                    foreach (var analyzer in activeAnalyzers)
                    {
                        foreach (var ivd in analyzer.IVDs)
                        {
                            if (ivd.SerialNo == instrumentSerialNo)
                            {
                                isSuccess = true;
                                return ivd;
                            }
                        }
                    }

                    return null;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "AnalyzerActivateService.GetIVD:fail, instrumentSerialNo is {0}.", instrumentSerialNo);
            }
        }

        /// <summary>
        /// Returns the distinct analyzers that ran counts for the sample. A null sample, no analyze
        /// infos or any non-critical exception all give an empty list rather than null.
        /// </summary>
        public IList<IAnalyzer> GetAllCountAnalyzers(ISample sample)
        {
            if (null == sample)
            {
                GenericLogger<TraceLogger>.RecordInfo("AnalyzerActivateService.GetAllCountAnalyzers sample is null");
                return new List<IAnalyzer>();
            }

            bool isSuccess = false;
            IList<IAnalyzer> countAnalyzers = new List<IAnalyzer>();
            IList<AnalyseInfoBase> countAnalyzerInfos = new List<AnalyseInfoBase>();
            List<string> analyzerSerialNos = new List<string>();

            try
            {
                // Only infos that have an analyse time, a non-empty mode and a non-empty
                // instrument serial count below; others are treated as runs that never happened.
                countAnalyzerInfos = sample.GetAllAnalyzeInfo();
                if (countAnalyzerInfos == null || countAnalyzerInfos.Count <= 0)
                {
                    return new List<IAnalyzer>();
                }

                foreach (AnalyseInfoBase info in countAnalyzerInfos)
                {
                    // analyzerSerialNos keeps each serial number once, so an instrument that
                    // counted the sample several times is looked up only once.
                    if (info.AnalyseTime.HasValue && !string.IsNullOrEmpty(info.AnalyseMode)
                        && !string.IsNullOrEmpty(info.InstrumentSerialNo) && !analyzerSerialNos.Contains(info.InstrumentSerialNo))
                    {
                        analyzerSerialNos.Add(info.InstrumentSerialNo);
                    }
                }

                // Serials with no active analyzer, for example an instrument removed since the
                // count, are skipped silently.
                foreach (string instrumentSerialNo in analyzerSerialNos)
                {
                    IAnalyzer analyzer = GetAnalyzerByInstrumentSerialNo(instrumentSerialNo);
                    if (analyzer != null)
                    {
                        countAnalyzers.Add(analyzer);
                    }
                }

                // Two different serial numbers can belong to IVDs of the same analyzer. For
                // example, serials S1 and S2 both on analyzer X give [X, X], and Distinct reduces
                // that to [X].
                countAnalyzers = countAnalyzers.Distinct().ToList();
                // An empty result counts as failure, which only affects whether the trace line in
                // finally is written.
                isSuccess = countAnalyzers.Count >= 1;
                return countAnalyzers;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return new List<IAnalyzer>();
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "AnalyzerActivateService.GetAllCountAnalyzers sample is {0},countAnalyzers is {1},countAnalyzerInfos is {2},countAnalyzers is {3}", sample, countAnalyzers, countAnalyzerInfos, countAnalyzers);
            }
        }
        /// <summary>
        /// Unlike GetAllCountAnalyzers, a null sample throws here. The analyzer is found from the
        /// serial number on the sample's latest analyze info; null comes back when there is no such
        /// info or no active analyzer owns that serial.
        /// </summary>
        public IAnalyzer GetLastestCountAnalyzer(ISample sample)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            AnalyseInfoBase lastestInfo = null;
            IAnalyzer analyzer = null;
            bool isSuccess = false;
            try
            {
                lastestInfo = sample.GetLatestAnalyzeInfo();
                if (lastestInfo == null)
                {
                    return null;
                }

                // An empty serial on the latest info makes the lookup return null at once.
                analyzer = GetAnalyzerByInstrumentSerialNo(lastestInfo.InstrumentSerialNo);

                isSuccess = analyzer != null;
                return analyzer;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "AnalyzerActivateService.GetLastestCountAnalyzer:fail, sample is {0}, lastestInfo is {1}, analyzer is {2}, isSuccess is {3}.", sample, lastestInfo, analyzer, isSuccess);
            }
        }

        /// <summary>
        /// Returns the first active analyzer whose Identifier equals the argument, or null; null or
        /// empty input returns null without taking the lock.
        /// </summary>
        public IAnalyzer GetAnalyzerByAnalyzerIdentifier(string analyzerIdentifier)
        {
            if (string.IsNullOrEmpty(analyzerIdentifier))
            {
                return null;
            }
            
            lock (this)
            {
                return activeAnalyzers.FirstOrDefault(a => a.Identifier == analyzerIdentifier);
            }            
        }

        /// <summary>
        /// Looks up the IVD by the serial number in the batch's InstrumentInfo, through the same
        /// scan as GetIVD(string).
        /// </summary>
        public IIVD GetIVD(IQCBatchBase batch)
        {
            if (batch == null)
            {
                throw new ArgumentNullException("batch");
            }

            var item = batch.InstrumentInfo;
            return this.GetIVD(item.SerialNo);
        }
        
        /// <summary>
        /// Merges two detection results into the caller's list, which must not be null, as must
        /// both arrays. New entries are appended and existing ones stay. reexams supplies CAL
        /// control devices; nodes supplies TRANSAGENCY and LABEXPERT groups and stand-alone IVDs.
        /// Each CAL becomes one AnalyzerInfo whose IVDs come from a matching group or from the
        /// single-IVD pool; leftover single IVDs go onto a flow line or become one-IVD analyzers,
        /// and names are assigned last.
        /// </summary>
        public void ArrangeIvdInfo(IPDetectNativeMethods.NodeIvdInfo[] reexams, IPDetectNativeMethods.NodeIvdInfo[] nodes, ref List<AnalyzerInfo> list)
        {
            List<IVDInfo> validSingalIvds = new List<IVDInfo>();
            List<AnalyzerInfo> DMUAnalyzerInfos = new List<AnalyzerInfo>();
            List<AnalyzerInfo> transAgencyAnalyzerInfos = new List<AnalyzerInfo>();
            
            // Get Single_IVD, TransAgency_AnalyzerInfo and DMU_AnalyzerInfo
            foreach (var node in nodes)
            {
                // LAS_CMU and BLOOD nodes take no part in the result.
                if (node.Type == IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_LAS_CMU || node.Type == IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_BLOOD)
                {
                    continue;
                }

                // TRANSAGENCY and LABEXPERT nodes each carry their own IVDs; they are kept as
                // whole AnalyzerInfo groups so a CAL device can claim them by IP later.
                if (node.Type == IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_TRANSAGENCY)
                {
                    transAgencyAnalyzerInfos.Add(TransNodeToAnalyzerInfo(node));
                    continue;
                }

                if (node.Type == IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_LABEXPERT)
                {
                    DMUAnalyzerInfos.Add(TransNodeToAnalyzerInfo(node));
                    continue;
                }

                // Every other node is a single IVD. Its serial, type, IP and port come straight
                // from the node.
                IVDInfo singalIvd = new IVDInfo();
                singalIvd.SerialNo = node.Serialno;
                singalIvd.InstrumentType = ConvertToInstrumentType(node.Type);
                singalIvd.IP = node.Ipaddress;
                singalIvd.Port = node.NodePort;
                // Types ConvertToInstrumentType does not know map to None and are dropped here.
                // AddIVD also merges entries that share a serial number.
                if (singalIvd.InstrumentType != InstrumentType.None)
                {
                    AddIVD(validSingalIvds, singalIvd);
                }
            }

            GenericLogger<TraceLogger>.RecordInfo("Detected DMU:{0}, Transagency:{1}, SingalIvds:{2}", DMUAnalyzerInfos.Count, transAgencyAnalyzerInfos.Count, validSingalIvds.Count);

            // Get Reexam_IVD and cal_IVD
            IPDetectNativeMethods.NodeIvdInfo[] deduplicateReexam = DeduplicateNode(reexams);
            // After deduplication, each NodeIdentifier appears at most once, so one CAL reported
            // through several network interfaces yields one analyzer.
            foreach (var node in deduplicateReexam)
            {
                // Only CAL3000 and CAL6000 re-exam nodes are used; every other re-exam type is
                // ignored.
                if (node.Type != IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_CAL3000 && node.Type != IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_CAL6000)
                {
                    continue;
                }

                // A CAL whose IP is already a control device in the caller's list is skipped, so
                // calling this again with an already filled list does not add it twice.
                if (list.FirstOrDefault(p => p.ControlDevice != null && p.ControlDevice.IP == node.Ipaddress) == null)
                {
                    AnalyzerInfo info = TransNodeToAnalyzerInfo(node);
                    // CAL6000 detection gives Cal6000; CAL3000 detection is stored as Cal8000
                    // here. ReviseAnalyzerInfo can later set Cal3000 or Cal6000 again for such
                    // devices.
                    info.ControlDevice.ControlDeviceType = node.Type == IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_CAL6000 ? ControlDeviceType.Cal6000 : ControlDeviceType.Cal8000;
                    bool isMatching = false;
                    // A TRANSAGENCY group with the same control IP takes priority; on a match the
                    // CAL receives or updates its IVDs from that group and the group is used up.
                    if(transAgencyAnalyzerInfos.Count != 0)
                    {
                        isMatching = MatchAnalyzerInfo(transAgencyAnalyzerInfos, info, IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_TRANSAGENCY);
                        GenericLogger<TraceLogger>.RecordInfo("Match {0} with Transagency, IP: {1}", info.ControlDevice.ControlDeviceType, info.ControlDevice.IP);
                    }

                    // Without a TRANSAGENCY match, the CAL's own IVDs are completed from single
                    // IVDs with the same IP. Matched single IVDs are removed from the pool, so
                    // they are not placed again below.
                    if(!isMatching)
                    {
                        MatchIVDS(validSingalIvds, info.IVDs);
                        GenericLogger<TraceLogger>.RecordInfo("Match {0} with SingalIvds, IP: {1}", info.ControlDevice.ControlDeviceType, info.ControlDevice.IP);
                    }

                    // A LABEXPERT (DMU) group with the same IP also updates the CAL's IVDs; its
                    // result is ignored because the CAL is added either way.
                    if (DMUAnalyzerInfos.Count != 0)
                    {
                        MatchAnalyzerInfo(DMUAnalyzerInfos, info, IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_LABEXPERT);
                        GenericLogger<TraceLogger>.RecordInfo("Match {0} with DMUs, IP: {1}", info.ControlDevice.ControlDeviceType, info.ControlDevice.IP);
                    }

                    list.Add(info);
                }
            }

            // DMU groups not claimed by a CAL are flattened: each of their IVDs gets the DMU's IP
            // and joins the single-IVD pool.
            if (DMUAnalyzerInfos.Count > 0)
            {
                foreach (var DMUAnalyzerInfo in DMUAnalyzerInfos)
                {
                    if (DMUAnalyzerInfo.IVDs.Count > 0)
                    {
                        for (int i = 0; i < DMUAnalyzerInfo.IVDs.Count; i++)
                        {
                            DMUAnalyzerInfo.IVDs[i].IP = DMUAnalyzerInfo.ControlDevice.IP;
                            validSingalIvds.Add(DMUAnalyzerInfo.IVDs[i]);
                        }
                    }
                }
            }
            
            // Put Singal_IVD to FlowLine_Analyzer, or add analyzer with single IVD
            AnalyzerInfo flowLineAnalyzer = list.FirstOrDefault(p => p.ControlDevice != null && p.IVDs.Count == 0);
            // The first analyzer in the list that has a control device but no IVDs, counting
            // entries that were there before this call, is treated as the flow line and receives
            // every remaining single IVD through AddIVD.
            if (flowLineAnalyzer != null && validSingalIvds.Count > 0)
            {
                foreach (var item in validSingalIvds)
                {
                    AddIVD(flowLineAnalyzer.IVDs, item);
                }

                GenericLogger<TraceLogger>.RecordInfo("Place the singalIvds in FlowLine: {0}, IP:{1}", flowLineAnalyzer.ControlDevice.ControlDeviceType, flowLineAnalyzer.ControlDevice.IP);
            }
            else
            {
                // CorrectIVDS names the IVDs and keeps only types it knows; an IVD of any other
                // type, such as one only in InternalBC6800, may be dropped here if not in the BC68
                // series.
                validSingalIvds = CorrectIVDS(validSingalIvds);
                foreach (var item in validSingalIvds)
                {
                    // Each remaining single IVD becomes its own analyzer on the comm-port channel,
                    // named after the IVD.
                    AnalyzerInfo analyzer = new AnalyzerInfo { Channel = AnalyzerChannelType.CommportChannel, Name = item.Name };
                    analyzer.IVDs = new List<IVDInfo> { item };
                    list.Add(analyzer);
                }
            }

            // Set default IVDs and default control device name
            CorrectControlDeviceType(list);
            // Control-device names are set first; the IVDs under each control device are then
            // renamed in place by CorrectIVDS, whose returned list is not used here.
            foreach (var item in list)
            {
                if (item.ControlDevice != null)
                {
                    CorrectIVDS(item.IVDs);
                }

                // An analyzer left with no IVDs gets one placeholder IVD that carries only a
                // default channel port, so every entry ends with at least one IVD.
                if (item.IVDs.Count == 0)
                {
                    item.IVDs.Add(new IVDInfo() { Port = IPDetectNativeMethods.GetDefautChannelPort(60001) });
                }
            }
        }

        /// <summary>
        /// Chooses between Cal3000 and Cal6000 for each CAL3000/CAL6000 control device: any
        /// BC6800Plus IVD makes it Cal6000, otherwise it becomes Cal3000. Cal8000 and other types
        /// are left alone, and a null list does nothing.
        /// </summary>
        public void ReviseAnalyzerInfo(List<AnalyzerInfo> analyzerInfos)
        {
            if (analyzerInfos == null)
            {
                return;
            }

            foreach(var analyzer in analyzerInfos)
            {
                if (analyzer.ControlDevice != null)
                {
                    if (analyzer.ControlDevice.ControlDeviceType == ControlDeviceType.Cal3000 || analyzer.ControlDevice.ControlDeviceType == ControlDeviceType.Cal6000)
                    {
                        if (analyzer.IVDs.Exists(p=>p.InstrumentType == InstrumentType.BC6800Plus))
                        {
                            analyzer.ControlDevice.ControlDeviceType = ControlDeviceType.Cal6000;
                        }
                        else
                        {
                            analyzer.ControlDevice.ControlDeviceType = ControlDeviceType.Cal3000;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns dataDirectoryPath with "Hema" appended; when the directory is empty,
        /// Path.Combine returns just "Hema", a relative path.
        /// </summary>
        public string GetHemaAnalyzerDataDirPath()
        {
            lock (this)
            {
                return System.IO.Path.Combine(this.dataDirectoryPath, "Hema");
            }
        }

        /// <summary>
        /// Starts the analyzers one after another on the calling thread. A failure does not stop
        /// the loop, so every analyzer gets a Start call, and the method reports true only when
        /// none failed.
        /// </summary>
        private static bool StartAnalyzers(IList<IAnalyzer> analyzers, string dataDirPath)
        {
            int startFailCount = 0;
            bool isSuccess = false;

            try
            {
                foreach (IAnalyzer analyzer in analyzers)
                {
                    bool startRes = analyzer.Start(dataDirPath);
                    startFailCount += startRes ? 0 : 1;
                }

                // With an empty list the fail count stays 0, so nothing to start counts as
                // success.
                isSuccess = startFailCount <= 0;
                return isSuccess;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "AnalyzerActivateService.StartAnalyzers:fail, startFailCount is {0}, isSuccess is {1}.", startFailCount, isSuccess);
            }
        }

        /// <summary>
        /// Runs each Stop on its own task so slow analyzers stop concurrently, then waits for all
        /// of them. If any Stop throws, Task.WaitAll throws an AggregateException and nothing is
        /// returned.
        /// </summary>
        private static bool StopAnalyzers(IList<IAnalyzer> analyzers)
        {
            int stopFailCount = 0;
            bool isSuccess = false;

            try
            {
                List<Task<bool>> tasks = new List<Task<bool>>();
                foreach (IAnalyzer analyzer in analyzers)
                {
                    // The foreach variable is captured per iteration, so each task stops its own
                    // analyzer.
                    tasks.Add(Task.Factory.StartNew(() => analyzer.Stop()));
                }

                Task.WaitAll(tasks.ToArray());
                // Results are read only after WaitAll, so reading Result does not block here. For
                // example, three stops returning true, false, true give a fail count of 1 and
                // false.
                stopFailCount = tasks.Count(t => !t.Result);

                isSuccess = stopFailCount <= 0;
                return isSuccess;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "AnalyzerActivateService.StopAnalyzers:fail, stopFailCount is {0}, isSuccess is {1}.", stopFailCount, isSuccess);
            }
        }

        /// <summary>
        /// Finds the group in list whose control IP equals info's control IP, merges its IVDs into
        /// info, fixes their IPs for the group kind, and removes the group from list so no other
        /// CAL can claim it. It returns true only on a match, and assumes every group in list has a
        /// ControlDevice.
        /// </summary>
        private bool MatchAnalyzerInfo(List<AnalyzerInfo> list, AnalyzerInfo info, IPDetectNativeMethods.DetectIPType type)
        {
            bool res = false;
            // Only the first group with that IP is used; later groups with the same IP stay in the
            // list.
            AnalyzerInfo matchAnalyzerInfo = list.FirstOrDefault(p => p.ControlDevice.IP == info.ControlDevice.IP);
            List<IVDInfo> cloneIvds = new List<IVDInfo>();

            if (matchAnalyzerInfo != null)
            {
                for(int i = 0; i < matchAnalyzerInfo.IVDs.Count; i++)
                {
                    // The group's IVDs are cloned through IVDInfo.Clone, so later changes made to
                    // info's IVDs are not made to the group's own entries.
                    cloneIvds.Add(matchAnalyzerInfo.IVDs[i].Clone() as IVDInfo);
                }

                // A CAL that reported no IVDs takes all the group's clones. Otherwise its own IVDs
                // are only completed from clones with the same IP, and clones with no partner are
                // dropped.
                if (info.IVDs.Count == 0)
                {
                    info.IVDs = cloneIvds;
                }
                else
                {
                    // MatchIVD copies port, type and, when empty, serial number from the clone
                    // onto info's IVD, matching by IP.
                    MatchIVDS(cloneIvds, info.IVDs);
                }

                // Correct IVD IP
                if (type == IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_TRANSAGENCY)
                {
                    // For a TRANSAGENCY group, every IVD of the CAL is addressed through the
                    // group's control IP, whatever IP it had before.
                    for (int i = 0; i < info.IVDs.Count; i++)
                    {
                        info.IVDs[i].IP = matchAnalyzerInfo.ControlDevice.IP;
                    }
                }

                if (type == IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_LABEXPERT)
                {                    
                    // For a LABEXPERT group, only CAL IVDs whose IP matches one of the group's own
                    // IVDs are moved onto the group's control IP; other IVDs keep theirs.
                    foreach (var ivd in matchAnalyzerInfo.IVDs)
                    {
                        IVDInfo matchIVD = info.IVDs.FirstOrDefault(p => p.IP == ivd.IP);
                        if (matchIVD != null)
                        {
                            matchIVD.IP = matchAnalyzerInfo.ControlDevice.IP;
                        }
                    }
                }

                // Removing the consumed group keeps it out of later matches and, for DMU groups,
                // out of the flattening step in ArrangeIvdInfo.
                list.Remove(matchAnalyzerInfo);
                res = true;
            }

            return res;
        }

        /// <summary>
        /// Completes ivd from the first entry in ivds with the same IP and removes that entry, so
        /// each pool entry fills at most one IVD.
        /// </summary>
        private void MatchIVD(List<IVDInfo> ivds, IVDInfo ivd)
        {
            IVDInfo matchingIvd = ivds.FirstOrDefault(p => p.IP == ivd.IP);
            if (matchingIvd != null)
            {
                // A serial number already on ivd is kept; port and instrument type are always
                // taken from the pool entry.
                ivd.SerialNo = string.IsNullOrEmpty(ivd.SerialNo) ? matchingIvd.SerialNo : ivd.SerialNo;
                ivd.Port = matchingIvd.Port;
                ivd.InstrumentType = matchingIvd.InstrumentType;
                ivds.Remove(matchingIvd);
            }
        }

        /// <summary>
        /// Matches each IVD of matchingIvds against the pool in order; an earlier IVD with the same
        /// IP consumes the pool entry first. Null or empty matchingIvds does nothing.
        /// </summary>
        private void MatchIVDS(List<IVDInfo> ivds, List<IVDInfo> matchingIvds)
        {
            if (matchingIvds != null && matchingIvds.Count > 0)
            {
                for (int i = 0; i < matchingIvds.Count; i++)
                {
                    this.MatchIVD(ivds, matchingIvds[i]);
                }
            }
        }

        /// <summary>
        /// Adds ivd unless an entry with the same non-empty serial number is already there. When
        /// one is, and that entry's port is 10800, the entry takes ivd's type, IP and port;
        /// otherwise ivd is dropped. IVDs with empty serial numbers are always added.
        /// </summary>
        private void AddIVD(List<IVDInfo> ivds, IVDInfo ivd)
        {
            // 不同IVD序列号相同的情况，针对在流水线模式下，FCM BC6200设备的slave IVD 与 Master IVD序列号相同
            IVDInfo sameSnIvd = ivds.FirstOrDefault(p => p.SerialNo == ivd.SerialNo);
            // An empty serial number is never treated as a duplicate, even when other entries also
            // have empty serials.
            if (sameSnIvd == null || string.IsNullOrEmpty(ivd.SerialNo))
            {
                ivds.Add(ivd);
            }
            else
            {
                // Example: an entry with serial S on port 10800 followed by a new IVD with serial
                // S on port P leaves one entry with serial S, the new type, IP and port P.
                if (sameSnIvd != null && sameSnIvd.Port == 10800)
                {
                    sameSnIvd.InstrumentType = ivd.InstrumentType;
                    sameSnIvd.IP = ivd.IP;
                    sameSnIvd.Port = ivd.Port;
                }
            }   
        }

        /// <summary>
        /// Builds a new list of the IVDs whose types are in the known groups, in group order rather
        /// than input order. Each kept IVD gets the group's resource name as prefix and a running
        /// suffix, and these names are written onto the objects of the input list itself.
        /// </summary>
        private List<IVDInfo> CorrectIVDS(List<IVDInfo> ivds)
        {
            List<IVDInfo> resultIvds = new List<IVDInfo>();
            List<IVDInfo> filterIvds = null;

            // 对IVD设备名称进行没有、规整、重复阶段性修改
            filterIvds = ivds.Where(i => InstrumentSerials.BC68Serial.HasInstrument(i.InstrumentType)).ToList();
            // BC68 series IVDs are grouped by series membership, not by a single type, and share
            // one name and one counter.
            this.SetName(filterIvds, ResManager.GetStrOrId("IDS_SET_DEFAULT_NAME_BC6800"));
            this.CorrectIVDName(filterIvds);
            // The numbering counter restarts for each group, so two different groups can both
            // contain an entry ending in "_1".
            resultIvds.AddRange(filterIvds);

            // Each call below filters one exact instrument type; an IVD whose type is in no group
            // is left out of the result.
            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC60R_VET, "IDS_SET_BC60R_VET");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC6000, "IDS_SET_6000");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC6000Plus, "IDS_SET_6000_PLUS");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC6100, "IDS_SET_6100");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC6100Plus, "IDS_SET_6100_PLUS");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC6200, "IDS_SET_6200");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC6800Plus, "IDS_SET_6800_PLUS");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.CRP, "IDS_SET_DEFAULT_NAME_CRP");
            resultIvds.AddRange(filterIvds);

            filterIvds = ivds.Where(i => InstrumentSerials.SmearSerial.HasInstrument(i.InstrumentType)).ToList();
            // Smear series IVDs are handled like the BC68 series: grouped by membership, with one
            // shared name and counter.
            this.SetName(filterIvds, ResManager.GetStrOrId("IDS_SET_DEFAULT_NAME_SLIDER"));
            this.CorrectIVDName(filterIvds);
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC7500B, "IDS_SET_7500B");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC7500N, "IDS_SET_7500N");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC7500R, "IDS_SET_7500R");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC7500NR, "IDS_SET_7500NR");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC7500CRP, "IDS_SET_7500CRP");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC7500NCRP, "IDS_SET_7500N_CRP");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC7500RCRP, "IDS_SET_7500R_CRP");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC7500NRCRP, "IDS_SET_7500NR_CRP");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.H50, "IDS_SET_HBA1C_H50");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC7500BCS, "IDS_SET_7500B_CS");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC7500NCS, "IDS_SET_7500N_CS");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC7500RCS, "IDS_SET_7500R_CS");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC7500NRCS, "IDS_SET_7500NR_CS");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC7300BCRP, "IDS_SET_7300B_CRP");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC7300NCRP, "IDS_SET_7300N_CRP");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC7300RCRP, "IDS_SET_7300R_CRP");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC7300NRCRP, "IDS_SET_7300NR_CRP");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC7300NCS, "IDS_SET_7300N_CS");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC7300NRCS, "IDS_SET_7300NR_CS");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC7600NCS, "IDS_SET_7600N_CS");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC7600NRCS, "IDS_SET_7600NR_CS");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC5000_VET, "IDS_SET_BC5000_VET");
            resultIvds.AddRange(filterIvds);

            filterIvds = this.CorrectSpecificTypeIvds(ivds, InstrumentType.BC75R_VET, "IDS_SET_BC75R_VET");
            resultIvds.AddRange(filterIvds);

            // Names in the input list have already been changed even though the caller receives a
            // different list.
            return resultIvds;
        }

        /// <summary>
        /// Filters ivds to one exact type, prefixes each name with the resource text for
        /// instrumentIDS and numbers them "_1", "_2" and so on in list order.
        /// </summary>
        private List<IVDInfo> CorrectSpecificTypeIvds(List<IVDInfo> ivds, InstrumentType instrumentType, string instrumentIDS)
        {
            List<IVDInfo> filterIvds = ivds.Where(i => i.InstrumentType == instrumentType).ToList();
            this.SetName(filterIvds, ResManager.GetStrOrId(instrumentIDS));
            this.CorrectIVDName(filterIvds);
            return filterIvds;
        }

        /// <summary>
        /// Maps a detection type to an instrument type. Any type without a case, including LAS_CMU,
        /// BLOOD, TRANSAGENCY, LABEXPERT and the CAL types, yields None.
        /// </summary>
        private InstrumentType ConvertToInstrumentType(IPDetectNativeMethods.DetectIPType type)
        {
            InstrumentType instrumentType = InstrumentType.None;

            switch (type)
            {
                // Three detection types all map to InternalBC6800.
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_68:
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_LAS_68:
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_LAS_TRACK:
                    instrumentType = InstrumentType.InternalBC6800;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_BC60R_VET:
                    instrumentType = InstrumentType.BC60R_VET;
                    break;
                // TRANS detection also maps to BC60R_VET, the same as the BC60R_VET detection
                // type.
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_TRANS:
                    instrumentType = InstrumentType.BC60R_VET;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_LAS_CRP:
                    instrumentType = InstrumentType.CRP;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_6000:
                    instrumentType = InstrumentType.BC6000;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_6000Plus:
                    instrumentType = InstrumentType.BC6000Plus;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_6100:
                    instrumentType = InstrumentType.BC6100;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_6100Plus:
                    instrumentType = InstrumentType.BC6100Plus;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_6200:
                    instrumentType = InstrumentType.BC6200;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_6800Plus:
                    instrumentType = InstrumentType.BC6800Plus;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_7500:
                    instrumentType = InstrumentType.BC7500B;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_7500N:
                    instrumentType = InstrumentType.BC7500N;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_7500R:
                    instrumentType = InstrumentType.BC7500R;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_7500NR:
                    instrumentType = InstrumentType.BC7500NR;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_7500CRP:
                    instrumentType = InstrumentType.BC7500CRP;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_7500NCRP:
                    instrumentType = InstrumentType.BC7500NCRP;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_7500RCRP:
                    instrumentType = InstrumentType.BC7500RCRP;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_7500NRCRP:
                    instrumentType = InstrumentType.BC7500NRCRP;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_H50:
                    instrumentType = InstrumentType.H50;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_7500BCS:
                    instrumentType = InstrumentType.BC7500BCS;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_7500NCS:
                    instrumentType = InstrumentType.BC7500NCS;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_7500RCS:
                    instrumentType = InstrumentType.BC7500RCS;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_7500NRCS:
                    instrumentType = InstrumentType.BC7500NRCS;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_7300BCRP:
                    instrumentType = InstrumentType.BC7300BCRP;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_7300NCRP:
                    instrumentType = InstrumentType.BC7300NCRP;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_7300RCRP:
                    instrumentType = InstrumentType.BC7300RCRP;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_7300NRCRP:
                    instrumentType = InstrumentType.BC7300NRCRP;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_7300NCS:
                    instrumentType = InstrumentType.BC7300NCS;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_7300NRCS:
                    instrumentType = InstrumentType.BC7300NRCS;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_7600NCS:
                    instrumentType = InstrumentType.BC7600NCS;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_7600NRCS:
                    instrumentType = InstrumentType.BC7600NRCS;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_BC5000_VET:
                    instrumentType = InstrumentType.BC5000_VET;
                    break;
                case IPDetectNativeMethods.DetectIPType.DETECT_IP_TYPE_BC75R_VET:
                    instrumentType = InstrumentType.BC75R_VET;
                    break; 
            }
            
            return instrumentType;
        }

        /// <summary>
        /// Puts prefix in front of each IVD's existing name. A null name simply becomes the prefix,
        /// because string concatenation treats null as empty.
        /// </summary>
        private void SetName(List<IVDInfo> list, string prefix)
        {
            if (list.Count == 0)
            {
                return;
            }

            for (int i = 0; i < list.Count; i++)
            {
                list[i].Name = prefix + list[i].Name;
            }
        }

        /// <summary>
        /// Unlike the IVD overload, this replaces each analyzer's name with prefix instead of
        /// prefixing it.
        /// </summary>
        private void SetName(List<AnalyzerInfo> list, string prefix)
        {
            if (list.Count == 0)
            {
                return;
            }

            for (int i = 0; i < list.Count; i++)
            {
                list[i].Name = prefix;
            }
        }

        /// <summary>
        /// Appends a 1-based position to every name, even when the list has one entry. For example,
        /// two IVDs named N become "N_1" and "N_2".
        /// </summary>
        private void CorrectIVDName(List<IVDInfo> list)
        {
            if (list.Count == 0)
            {
                return;
            }

            for (int i = 0; i < list.Count; i++)
            {
                list[i].Name = list[i].Name + "_" + (i + 1);
            }
        }

        /// <summary>
        /// Names control devices in three groups: Cal8000 without BC75 series IVDs, Cal8000 with at
        /// least one BC75 series IVD, and Cal6000. Cal3000 and other control devices are not
        /// renamed here.
        /// </summary>
        private void CorrectControlDeviceType(List<AnalyzerInfo> list)
        {
            List<AnalyzerInfo> filterInfo = null;

            // 对CAL8000设备名称进行没有、规整、重复阶段性修改
            filterInfo = list.Where(i => i.ControlDevice != null && i.ControlDevice.ControlDeviceType == ControlDeviceType.Cal8000
                && !i.IVDs.Exists(ivd => InstrumentSerials.BC75Serial.HasInstrument(ivd.InstrumentType))).ToList();
            // The analyzer's own name is replaced by the resource text, then numbered if more than
            // one shares it.
            this.SetName(filterInfo, ResManager.GetStrOrId("IDS_SET_DEFAULT_NAME_CAL8000"));
            this.CorrectControlDeviceName(filterInfo);

            // 对CAL7000设备名称进行没有、规整、重复阶段性修改
            filterInfo = list.Where(i => i.ControlDevice != null && i.ControlDevice.ControlDeviceType == ControlDeviceType.Cal8000
                && i.IVDs.Exists(ivd => InstrumentSerials.BC75Serial.HasInstrument(ivd.InstrumentType))).ToList();
            // Same control type as the group above but with BC75 series IVDs present, so these
            // analyzers get a different resource name.
            this.SetName(filterInfo, ResManager.GetStrOrId("IDS_SET_DEFAULT_NAME_CAL7000_V"));
            this.CorrectControlDeviceName(filterInfo);

            // 对CAL6000设备名称进行没有、规整、重复阶段性修改
            filterInfo = list.Where(i => i.ControlDevice != null && i.ControlDevice.ControlDeviceType == ControlDeviceType.Cal6000).ToList();
            // Cal6000 devices are grouped by type alone, whatever their IVDs are.
            this.SetName(filterInfo, ResManager.GetStrOrId("IDS_SET_DEFAULT_NAME_CAL6000"));
            this.CorrectControlDeviceName(filterInfo);
        }

        /// <summary>
        /// Numbers analyzers only when more than one share the group. For example, three Cal6000
        /// analyzers named C become "C_1", "C_2" and "C_3", while a lone one stays "C".
        /// </summary>
        private void CorrectControlDeviceName(List<AnalyzerInfo> list)
        {
            if (list.Count == 0)
            {
                return;
            }

            if (list.Count > 1)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].Name = list[i].Name + "_" + (i + 1);
                    // An IVD with a non-empty IP gets the same number as its analyzer, so IVDs
                    // under different devices of the same group get different names; the
                    // placeholder IVDs added later have no IP yet.
                    foreach (var ivd in list[i].IVDs)
                    {
                        if (!string.IsNullOrEmpty(ivd.IP))
                        {
                            ivd.Name = ivd.Name + "_" + (i + 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds an AnalyzerInfo on the comm-port channel whose control device carries the node's
        /// serial number and IP, with one IVD for each valid single IVD on the node, merged by
        /// AddIVD.
        /// </summary>
        private AnalyzerInfo TransNodeToAnalyzerInfo(IPDetectNativeMethods.NodeIvdInfo node)
        {
            AnalyzerInfo info = new AnalyzerInfo { Channel = AnalyzerChannelType.CommportChannel };

            info.IVDs = new List<IVDInfo>();
            ControlDeviceInfo device = new ControlDeviceInfo();
            // The control type starts as None; ArrangeIvdInfo sets it for CAL nodes, while
            // TRANSAGENCY and LABEXPERT groups keep None.
            device.ControlDeviceType = ControlDeviceType.None;
            device.SerialNo = node.Serialno;
            device.IP = node.Ipaddress;
            info.ControlDevice = device;

            IPDetectNativeMethods.SingalIvdInfo[] validSingalIvds = IPDetectNativeExtension.ValidSingalIvdInfo(node);
            for (int i = 0; i < validSingalIvds.Length; i++)
            {
                IVDInfo ivd = new IVDInfo();
                ivd.SerialNo = validSingalIvds[i].Serialno;
                ivd.InstrumentType = ConvertToInstrumentType(validSingalIvds[i].Type);
                ivd.IP = validSingalIvds[i].Ipaddress;
                // The port is taken from SingalIvdPort at the same index i as the valid entry.
                ivd.Port = node.SingalIvdPort[i];
                AddIVD(info.IVDs, ivd);
            }

            return info;
        }

        /// <summary>
        /// Keeps nodes without an identifier only when they have an IP. For each identifier it
        /// keeps one node, chosen by GetSameNetworkSegmentNode among all nodes sharing it, in the
        /// order identifiers first appear.
        /// </summary>
        private IPDetectNativeMethods.NodeIvdInfo[] DeduplicateNode(IPDetectNativeMethods.NodeIvdInfo[] reeaxms)
        {
            List<IPDetectNativeMethods.NodeIvdInfo> deduplicateNode = new List<IPDetectNativeMethods.NodeIvdInfo>();

            foreach (var node in reeaxms)
            {
                // 一台CAL设备出部分cap情况
                List<IPDetectNativeMethods.NodeIvdInfo> nodeList;
                // A node with an identifier is never added directly; the whole group with that
                // identifier is judged together.
                if (!string.IsNullOrEmpty(node.NodeIdentifier))
                {
                    // The group is rebuilt and judged again for every member, but AddNodeIvdInfo
                    // keeps only the first node added for that identifier.
                    nodeList = reeaxms.Where(p => p.NodeIdentifier != null && p.NodeIdentifier == node.NodeIdentifier).ToList();
                    this.AddNodeIvdInfo(deduplicateNode, GetSameNetworkSegmentNode(nodeList));
                }
                else
                {
                    this.AddNodeIvdInfo(deduplicateNode, node);
                }
            }

            return deduplicateNode.ToArray();
        }

        /// <summary>
        /// Adds node unless it is a duplicate. Without an identifier it must have a non-empty IP;
        /// with one, no node with that identifier may be in the list yet.
        /// </summary>
        private void AddNodeIvdInfo(List<IPDetectNativeMethods.NodeIvdInfo> deduplicateNode, IPDetectNativeMethods.NodeIvdInfo node)
        {
            if (string.IsNullOrEmpty(node.NodeIdentifier))
            {
                if (!string.IsNullOrEmpty(node.Ipaddress))
                {
                    deduplicateNode.Add(node);
                }
            }

            else
            {
                if (!deduplicateNode.Exists(p => p.NodeIdentifier != null && p.NodeIdentifier == node.NodeIdentifier))
                {
                    deduplicateNode.Add(node);
                }
            }
        }

        /// <summary>
        /// Chooses, from nodes sharing an identifier, the one whose IP shares the longest leading
        /// text with the IP of the first valid single IVD of the first node.
        /// </summary>
        private IPDetectNativeMethods.NodeIvdInfo GetSameNetworkSegmentNode(List<IPDetectNativeMethods.NodeIvdInfo> listNode)
        {
            // Returned unchanged when the list is null or empty, or when no node's IP shares even
            // its first character with the reference IP.
            IPDetectNativeMethods.NodeIvdInfo node = IPDetectNativeMethods.NodeIvdInfo.Empty;
            if (listNode == null || listNode.Count == 0)
            {
                return node;
            }

            // A single node needs no comparison.
            if (listNode.Count == 1)
            {
                return listNode[0];
            }

            // With no valid single IVD there is no reference IP, so the first node is taken.
            if (IPDetectNativeExtension.ValidSingalIvdInfo(listNode[0]).Length == 0)
            {
                return listNode[0];
            }

            int maxMatchLen = 0;
            int matchLen = 0;
            // Only the first node's first valid single IVD is used as the reference.
            string cap2Addr = IPDetectNativeExtension.ValidSingalIvdInfo(listNode[0])[0].Ipaddress;
            for (int i = 0; i < listNode.Count; i++)
            {
                matchLen = MaxMatchLen(listNode[i].Ipaddress, cap2Addr);

                // Strictly greater, so on a tie the earlier node stays chosen. Example: reference
                // "ab.cd.x", nodes "ab.ce.y" (4 characters) and "ab.cd.z" (6 characters) give the
                // second node.
                if (matchLen > maxMatchLen)
                {
                    maxMatchLen = matchLen;
                    node = listNode[i];
                }
            }

            return node;
        }
       
        /// <summary>
        /// Counts how many leading characters the two strings share, compared by ordinal character.
        /// Null or empty input gives 0; for example "abcd" and "abxy" give 2.
        /// </summary>
        private int MaxMatchLen(string strOne, string strTwo)
        {
            int commonLen = 0;

            if (string.IsNullOrEmpty(strOne) || string.IsNullOrEmpty(strTwo))
            {
                return commonLen;
            }

            // The loop cannot run past the shorter string; if one string is a prefix of the other,
            // the result is the shorter string's length.
            int len = Math.Min(strOne.Length, strTwo.Length);
            for (int i = 0; i < len; i++)
            {
                if (strOne[i] != strTwo[i])
                {
                    break;
                }

                ++commonLen;
            }

            return commonLen;
        }
    }
}
