/*
 * Keeps the state of one analyzer behind a single lock, the instance itself, and derives
 * capability flags from two things: whether a control device is attached, and the instrument types
 * of its IVDs. Every reexam capability reads ChannelTypeOfReexam, which sorts the setup into
 * FullControl, Partial, Authorize, Single or None. The result functions normalise project types,
 * graph data, parameter units, instrument names and serial numbers in place, and log what they
 * did. The query functions look up tube and rack orders under the lock; a matching rack order is
 * handed out as a Clone rather than the stored instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.CoreDomains
{
    internal partial class Analyzer : EntityObjectRoot<string>, IAnalyzer
    {
        #region Declarations

        public event EventHandler<AnalyzerTubeEventArgs> SynchronizeTube;

        public event EventHandler<NetStateEventArgs> AnalyzerNetStateChanged;

        public event EventHandler SyncInstrumentStatus;

        public event EventHandler<DataCenterHandleA1cIvdCapabilityArrivedEventArgs> A1cIvdCapabilityArrived;

        public event EventHandler<AnalyzerThirdPartyScanningQueryEventArgs> AnalyzerThirdPartyScanningQueryWorkSheet;
        #endregion

        #region PrivateProperty
        /// <summary>
        /// The Internal-suffixed properties give read-write access under SyncObj, while the public
        /// counterparts such as Name and Order only read.
        /// </summary>
        public string TypeInternal
        {
            get
            {
                lock (SyncObj)
                {
                    return type;
                }
            }
            set
            {
                lock (SyncObj)
                {
                    type = value;
                }
            }
        }

        public string SerialNoInternal
        {
            get
            {
                lock (SyncObj)
                {
                    return serialNo;
                }
            }
            set
            {
                lock (SyncObj)
                {
                    serialNo = value;
                }
            }
        }

        public string NameInternal
        {
            get
            {
                lock (SyncObj)
                {
                    return name;
                }
            }
            set
            {
                lock (SyncObj)
                {
                    name = value;
                }
            }
        }

        public int OrderInternal
        {
            get
            {
                lock (SyncObj)
                {
                    return order;
                }
            }
            set
            {
                lock (SyncObj)
                {
                    order = value;
                }
            }
        }

        public ControlDevice ControlDeviceInternal
        {
            get
            {
                lock (SyncObj)
                {
                    return controlDevice;
                }
            }
            set
            {
                lock (SyncObj)
                {
                    controlDevice = value;
                }
            }
        }

        /// <summary>
        /// Unlike RackOrders and TubeOrders, this hands out and stores the list reference itself,
        /// so the lock covers only the read or swap of the reference, not later use of the list.
        /// </summary>
        public List<IVD> IVDsInternal
        {
            get
            {
                lock (SyncObj)
                {
                    return ivds;
                }
            }
            set
            {
                lock (SyncObj)
                {
                    ivds = value;
                }
            }
        }

        /// <summary>
        /// Both directions build a new list of Clone results, so the stored list never shares the
        /// list object or RackOrder instances with the caller. A null value stays null.
        /// </summary>
        public List<RackOrder> RackOrders
        {
            get
            {
                lock (SyncObj)
                {
                    return (null == rackOrders) ? null : rackOrders.Select(p => (RackOrder)p.Clone()).ToList();
                }
            }
            set
            {
                lock (SyncObj)
                {
                    rackOrders = (null == value) ? value : value.Select(p => (RackOrder)p.Clone()).ToList();
                }
            }
        }

        /// <summary>
        /// Only the list is copied; the ITubeOrder items themselves are shared with the caller. A
        /// null value stays null.
        /// </summary>
        public List<ITubeOrder> TubeOrders
        {
            get
            {
                lock (SyncObj)
                {
                    return (null == tubeOrders) ? null : new List<ITubeOrder>(tubeOrders);
                }
            }
            set
            {
                lock (SyncObj)
                {
                    tubeOrders = (null == value) ? value : new List<ITubeOrder>(value);
                }
            }
        }


        /// <summary>
        /// Because the lock target is the Analyzer object, any other code that locks the instance
        /// contends with these accessors. C# locks are reentrant on the same thread, so nested
        /// locked reads do not deadlock.
        /// </summary>
        internal object SyncObj
        {
            get
            {
                return this;
            }
        }

        #endregion

        #region PublicProperty

        public bool IsAutoAuthorized
        {
            get
            {
                lock (SyncObj)
                {
                    return isAutoAuthorized;
                }
            }
        }

        /// <summary>
        /// Takes no lock itself; IsAutoSystem does.
        /// </summary>
        public bool IsSupportRackOrders
        {
            get
            {
                return IsAutoSystem;
            }
        }


        /// <summary>
        /// True only for FullControl, that is, when ControlDeviceTypeHelper reports that the
        /// attached control device type has a reexam channel.
        /// </summary>
        public  bool IsSupportSuggestSampleNo
        {
            get
            {
                lock (SyncObj)
                {
                    return ReexamChannelType.FullControl == ChannelTypeOfReexam;
                }
            }
        }

        /// <summary>
        /// Uses the same condition as IsSupportSuggestSampleNo.
        /// </summary>
        public bool IsCarrierUnmountByRack
        {
            get
            {
                lock (SyncObj)
                {
                    return ReexamChannelType.FullControl == ChannelTypeOfReexam;
                }
            }
        }
        /// <summary>
        /// FullControl, Single and Partial allow automatic reexam. Authorize, and None through the
        /// default branch, do not.
        /// </summary>
        public bool SupportAutoReexam
        {
            get
            {
                lock (SyncObj)
                {
                    var channelType = ChannelTypeOfReexam;
                    switch (channelType)
                    {
                        case ReexamChannelType.FullControl:
                        {
                            return true;
                        }
                        case ReexamChannelType.Authorize:
                        {
                            return false ;
                        }
                        case ReexamChannelType.Single:
                            {
                                return true;
                            }
                        case ReexamChannelType.Partial:
                            {
                                return true;
                            }
                        default:
                        {
                            return false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Manual reexam is allowed only for FullControl. Single and Partial setups support
        /// automatic reexam but not manual reexam.
        /// </summary>
        public bool SupportManualReexam
        {
            get
            {
                lock (SyncObj)
                {
                    var channelType = ChannelTypeOfReexam;
                    switch (channelType)
                    {
                        case ReexamChannelType.FullControl:
                            {
                                return true;
                            }
                        case ReexamChannelType.Authorize:
                            {
                                return false;
                            }
                        case ReexamChannelType.Single:
                            {
                                return false;
                            }
                        case ReexamChannelType.Partial:
                            {
                                return false;
                            }
                        default:
                            {
                                return false;
                            }
                    }
                }
            }
        }
        public string Name
        {
            get
            {
                lock (SyncObj)
                {
                    return name;
                }
            }
        }

        public int Order
        {
            get
            {
                lock (SyncObj)
                {
                    return order;
                }
            }
        }

        public AnalyzerState State
        {
            get
            {
                lock (SyncObj)
                {
                    return state;
                }
            }
        }

        /// <summary>
        /// Read without the lock, unlike the other flags.
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                return isDisposed;
            }
        }

        public IControlDevice ControlDevice
        {
            get
            {
                lock (SyncObj)
                {
                    return controlDevice;
                }
            }
        }

        /// <summary>
        /// ToList builds a new list on each call, so callers cannot add to or remove from the
        /// stored IVDs. It throws if ivds is null.
        /// </summary>
        public List<IIVD> IVDs
        {
            get
            {
                lock (SyncObj)
                {
                    return ivds.ToList<IIVD>();
                }
            }
        }

        /// <summary>
        /// An attached control device is what marks the analyzer as an automatic system.
        /// </summary>
        public bool IsAutoSystem
        {
            get
            {
                lock (SyncObj)
                {
                    return null != controlDevice;
                }
            }
        }

        /// <summary>
        /// Reads the fields without taking the lock. The result is true only when there is no
        /// control device and the first IVD uses the commport channel. For example, with no device
        /// and ivds[0].Channel equal to CommportChannel it is true, and with an empty list it is
        /// false. Later IVDs are not inspected.
        /// </summary>
        public bool IsPhaseOneDmu
        {
            get
            {
                if (null != controlDevice)
                {
                    return false;
                }

                if (null == ivds || ivds.Count <= 0)
                {
                    return false;
                }

                return ivds[0].Channel == AnalyzerChannelType.CommportChannel;
            }
        }

        /// <summary>
        /// Checks the public RackCache without the lock, whereas RackCacheUsed reads
        /// RackCacheInternal under it.
        /// </summary>
        public bool HasRackCache
        {
            get
            {
                if (null == controlDevice || null == controlDevice.RackCache)
                {
                    return false;
                }
                return true;
            }
        }

        public bool RackCacheUsed
        {
            get
            {
                lock (SyncObj)
                {
                    // Copies the device to a local first. Each missing link in the chain (device,
                    // then cache) short-circuits the result to false.
                    var device = controlDevice;
                    var r = (null == device) ? null : device.RackCacheInternal;
                    return (null != r) && r.Used;
                }
            }
        }



        /// <summary>
        /// Takes no lock; the callers above hold it. An attached device decides the result first: a
        /// device with a reexam channel gives FullControl, Cal3000Plus gives Partial, and any other
        /// device gives Authorize. Without a device, any IVD whose instrument type is in
        /// SupportReexamSerial gives Single, otherwise None. In that branch ivds must not be null,
        /// or FirstOrDefault throws.
        /// </summary>
        protected ReexamChannelType ChannelTypeOfReexam
        {
            get
            {
                if (null != controlDevice)
                {
                    if (ControlDeviceTypeHelper.HasReexamChannel(controlDevice.ControlDeviceType))
                    {
                        return ReexamChannelType.FullControl;
                    }

                    if (controlDevice.ControlDeviceType == ControlDeviceType.Cal3000Plus)
                    {
                        return ReexamChannelType.Partial;
                    }

                    return ReexamChannelType.Authorize;
                }

                var semiAutoIVD = ivds.FirstOrDefault(
                    i => InstrumentSerials.SupportReexamSerial.HasInstrument(i.InstrumentType));

                if (null != semiAutoIVD)
                {
                    return ReexamChannelType.Single;
                }

                return ReexamChannelType.None;
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// FitProjectType runs before WipeCorrupted. Both are always attempted unless the first
        /// throws. hasFitField is set only after both succeed, so if either throws, the finally
        /// block passes false as the logging condition.
        /// </summary>
        public void FitResult(AnalyzerResult result)
        {
            bool fitProjectTypeRes = false, wipeCorruptedGraphRes = false, hasFitField = false;
            try
            {
                fitProjectTypeRes = FitProjectType(result);
                wipeCorruptedGraphRes = result.GraphData.WipeCorrupted();
                hasFitField = (fitProjectTypeRes || wipeCorruptedGraphRes);
            }
            finally
            {
                TraceLogger.RecordInfoIf(hasFitField, "Analyzer.FitResult:result fitted, result is {0}, fitProjectTypeRes is {1}, wipeCorruptedGraphRes is {2}, hasFitField is {3}.",
                                 result, fitProjectTypeRes, wipeCorruptedGraphRes, hasFitField);
            }
        }

        /// <summary>
        /// Sets InstrumentName on each result whose GetAnalyseInfo returns an AnalyseInfoBase.
        /// Results without one are skipped silently.
        /// </summary>
        public void FitTestsInstrumentName(string instrumentName, List<AnalyzerResultBase> results)
        {
            foreach (var item in results)
            {
                AnalyseInfoBase analyzeinfo = item.GetAnalyseInfo<AnalyseInfoBase>();
                if (null != analyzeinfo)
                {
                    analyzeinfo.InstrumentName = instrumentName;
                }
            }
        }

        /// <summary>
        /// Only for a phase-one DMU is the serial number replaced by combining the analyzer Name
        /// with instrumentName. Otherwise the existing serial number is reassigned unchanged. Name
        /// takes the lock, but IsPhaseOneDmu does not.
        /// </summary>
        public void FitBloodRoutineInstrumentSerialNo(string instrumentName, AnalyzerResult result)
        {
            var analyzeInfo = result.AnalyzeInfo;
            analyzeInfo.InstrumentSerialNo = IsPhaseOneDmu
                ? SerialNoHelper.CombineToSerialNo(Name, instrumentName)
                : analyzeInfo.InstrumentSerialNo;
        }

        /// <summary>
        /// Each result's Parameters are converted in place. The finally block logs the whole list
        /// even when a conversion throws partway through, leaving earlier results converted and
        /// later ones not.
        /// </summary>
        public void ConvertResultsToCurrentUnit(List<AnalyzerResultBase> results)
        {
            try
            {
                foreach (var result in results)
                {
                    ConvertParametersUnit(result.Parameters);
                }
            }
            finally
            {
                TraceLogger.RecordInfo("Analyzer.ConvertResultsToCurrentUnit:results converted, results is {0}.", results);
            }
        }

        /// <summary>
        /// After conversion, the parameters are written back through the TestParameters setter, so
        /// the converted object is what the test ends up holding.
        /// </summary>
        public void FitQCResult(AnalyzerQCResult result)
        {
            try
            {

                foreach (var test in result.Tests)
                {
                    var parameters = test.Value.TestParameters;
                    ConvertParametersUnit(parameters);
                    test.Value.TestParameters = parameters;
                }
            }
            finally
            {
                TraceLogger.RecordInfo("Analyzer.FitCRPResult:result fitted, result is {0}.", result);
            }
        }

        /// <summary>
        /// Checks run in this order: day, then sampleID (an empty string is rejected too, also as
        /// ArgumentNullException), then rackCode (only null is rejected; an empty code is parsed).
        /// Parsing happens outside the lock, and only the filtering runs under it.
        /// </summary>
        public ITubeOrder QueryTubeOrder(string sampleID, string rackCode, int? tubeNO, WorkDay day)
        {
            if (null == day)
            {
                throw new ArgumentNullException("day");
            }

            if (string.IsNullOrEmpty(sampleID))
            {
                throw new ArgumentNullException("sampleID");
            }

            if (null == rackCode)
            {
                throw new ArgumentNullException("rackCode");
            }

            RackCode rack = RackCode.FromRackCode(rackCode);
            lock (SyncObj)
            {
                return FilterTubeOrder(sampleID, rack, tubeNO, day);
            }
        }

        /// <summary>
        /// The do/while(false) acts as a block that can be left by break: a rack code that parses
        /// to null skips both lookups and falls through to the log and the null return. Only null
        /// is rejected up front.
        /// </summary>
        public RackOrder QueryRackOrder(string rackCode)
        {
            if (null == rackCode)
            {
                throw new ArgumentNullException("rackCode");
            }

            RackCode rack = RackCode.FromRackCode(rackCode);
            lock (SyncObj)
            {
                do
                {
                    if (null == rack)
                    {
                        break;
                    }

                    // A Manual order whose Code equals the rack's Classify wins over any Default
                    // range order, whatever their positions in the list.
                    RackOrder external =
                        rackOrders.FirstOrDefault(p => p.RackType == RackType.Manual && p.Code == rack.Classify);
                    if (null != external)
                    {
                        return (RackOrder)external.Clone();
                    }

                    // For a general rack, a Default order matches when StartRange <= Number <=
                    // EndRange, inclusive at both ends. For example, with a range of 1 to 50, rack
                    // 50 matches and rack 51 does not. When ranges overlap, the first match in
                    // list order is returned.
                    if (rack.IsGeneral)
                    {
                        RackOrder general =
                            rackOrders.FirstOrDefault(
                                p =>
                                p.RackType == RackType.Default && p.StartRange <= rack.Number &&
                                !(rack.Number > p.EndRange));
                        if (null != general)
                        {
                            return (RackOrder)general.Clone();
                        }
                    }
                } while (false);

                // Reached when the code did not parse or no order matched. The caller gets null
                // rather than an exception.
                TraceLogger.RecordInfo("Analyzer.QueryRackOrder:No define rackCode is {0}.", rackCode);
                return null;
            }
        }
        #endregion
    }
}
