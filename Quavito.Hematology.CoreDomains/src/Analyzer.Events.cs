/*
 * Rebuilds the tube list of a carrier-unmount event so that it also covers tubes the analyzer
 * still tracks on the unloaded rack. It also holds that tracking state and exposes the analyzer's
 * notifications through explicit add/remove events over private delegate fields. The constructor
 * starts the analyzer in the Idle state with empty order collections and an empty channel map, and
 * the finalizer hands off to Dispose(false). FitTubeInfoWhenUnload holds SyncObj for its whole
 * run. It merges the firmware-reported tubes with tracked tubes that have a scanned code and sorts
 * the result by tube number. It then writes that array back into the event before returning it.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.Libcommport;
    using AutoExamChannelNativeMethods = Quavito.Hematology.Libcommport.AutoExamChannelNativeMethods;
    using EvtCarrierUnmount = Quavito.Hematology.Libcommport.AutoExamChannelNativeMethods.EvtCarrierUnmount;
    using CommonTubeOpInfo = Quavito.Hematology.Libcommport.AutoExamChannelNativeMethods.CommonTubeOpInfo;
    using CommonTubeInfo = Quavito.Hematology.Libcommport.AutoExamChannelNativeMethods.CommonTubeInfo;
    using SampleIdentifier = Quavito.Hematology.Libcommport.AutoExamChannelNativeMethods.SampleIdentifier;
    using CommonTubePosition = Quavito.Hematology.Libcommport.CommportGenericNativeDefine.CommonTubePosition;

    internal partial class Analyzer : EntityObjectRoot<string>, IAnalyzer
    {
        #region Members

        List<Rack> racks = new List<Rack>();
        /// <summary>
        /// Tubes the analyzer tracks. FitTubeInfoWhenUnload picks out those whose position names
        /// the unloaded rack and uses their position, last scanned code and item type.
        /// </summary>
        List<Tube> tubes = new List<Tube>();
        string type = string.Empty;
        string serialNo = string.Empty;
        List<string> ivdSerialnos = new List<string>();
        /// <summary>
        /// Backing delegates for the events below. Each event's add and remove accessors combine
        /// handlers into, or take them out of, the matching field, so a field stays null until its
        /// first handler is added.
        /// </summary>
        EventHandler autoAuthorize;
        EventHandler<AnalyzerRelateSampleToTubeEventArgs> relateSampleToTubeByPosition;
        EventHandler<AnalyzerRelateSampleToTubeEventArgs> relateSampleToTube;
        EventHandler<AnalyzerIvdDirectOrderEventArgs> ivdDirectOrder;
        EventHandler<AnalyzerResultEventArgs> resultArrived;
        EventHandler<AnalyzerResultsEventArgs> resultsArrived;
        EventHandler<DataCenterHandleBloodQcSingleSetArrivedEventArgs> qcSingleSetArrived;
        EventHandler<TubeOrderChangedEventArgs> tubeOrderStateChanged;
        EventHandler<AnalyzerQCResultEventArgs> qcResultArrived;
        EventHandler<AnalyzerAutoOptEventArgs> autoOpted;
        EventHandler<CRPResultEventArgs> crpArrived;
        EventHandler<QueryParamResultEventArgs> queryParamResult;
        EventHandler<SmearResultEventArgs> smearResultArrived;
        EventHandler<CarrierUnmountEventArgs> carrierUnmounted;
        EventHandler<AnalyzerDispatchTubeEventArgs> tubeDispatched;
        EventHandler<TubeOrderEventArgs> tubeOrderPutInUse;
        EventHandler<InstrumentTypeChangedEventArgs> instrumentTypeChanged;
        EventHandler rackCacheDispatched;

        #endregion

        #region Constructors

        /// <summary>
        /// Sets the starting state to Idle and creates empty rack and tube order lists and an empty
        /// string-keyed map of data channels.
        /// </summary>
        public Analyzer(string id) : base(id)
        {
            this.state = AnalyzerState.Idle;
            this.rackOrders = new List<RackOrder>();
            this.tubeOrders = new List<ITubeOrder>();
            this.ivdsHandleDic = new Dictionary<string, IDataChannel>();
        }

        /// <summary>
        /// In the usual dispose pattern, false tells Dispose the call comes from the finalizer
        /// rather than from an explicit Dispose call.
        /// </summary>
        ~Analyzer()
        {
            this.Dispose(false);
        }

        #endregion

        #region Events

        /// <summary>
        /// Every event here stores its handlers in its own private field through explicit accessors
        /// and holds no other logic.
        /// </summary>
        public event EventHandler AutoAuthorize
        {
            add { this.autoAuthorize += value; }
            remove { this.autoAuthorize -= value; }
        }

        public event EventHandler<AnalyzerRelateSampleToTubeEventArgs> RelateSampleToTubeByPosition
        {
            add { this.relateSampleToTubeByPosition += value; }
            remove { this.relateSampleToTubeByPosition -= value; }
        }

        public event EventHandler<AnalyzerRelateSampleToTubeEventArgs> RelateSampleToTube
        {
            add { this.relateSampleToTube += value; }
            remove { this.relateSampleToTube -= value; }
        }

        public event EventHandler<AnalyzerIvdDirectOrderEventArgs> IvdDirectOrder
        {
            add { this.ivdDirectOrder += value; }
            remove { this.ivdDirectOrder -= value; }
        }

        public event EventHandler<AnalyzerResultEventArgs> ResultArrived
        {
            add { this.resultArrived += value; }
            remove { this.resultArrived -= value; }
        }

        public event EventHandler<AnalyzerResultsEventArgs> ResultsArrived
        {
            add { this.resultsArrived += value; }
            remove { this.resultsArrived -= value; }
        }

        public event EventHandler<DataCenterHandleBloodQcSingleSetArrivedEventArgs> QCSingleSetArrived
        {
            add { this.qcSingleSetArrived += value; }
            remove { this.qcSingleSetArrived -= value; }
        }

        public event EventHandler<TubeOrderChangedEventArgs> TubeOrderStateChanged
        {
            add { this.tubeOrderStateChanged += value; }
            remove { this.tubeOrderStateChanged -= value; }
        }

        public event EventHandler<AnalyzerQCResultEventArgs> QCResultArrived
        {
            add { this.qcResultArrived += value; }
            remove { this.qcResultArrived -= value; }
        }

        public event EventHandler<AnalyzerAutoOptEventArgs> AutoOpted
        {
            add { this.autoOpted += value; }
            remove { this.autoOpted -= value; }
        }

        public event EventHandler<CRPResultEventArgs> CRPArrived
        {
            add { this.crpArrived += value; }
            remove { this.crpArrived -= value; }
        }

        public event EventHandler<QueryParamResultEventArgs> QueryParamResult
        {
            add { this.queryParamResult += value; }
            remove { this.queryParamResult -= value; }
        }

        public event EventHandler<SmearResultEventArgs> SmearResultArrived
        {
            add { this.smearResultArrived += value; }
            remove { this.smearResultArrived -= value; }
        }

        public event EventHandler<CarrierUnmountEventArgs> CarrierUnmounted
        {
            add { this.carrierUnmounted += value; }
            remove { this.carrierUnmounted -= value; }
        }

        public event EventHandler<AnalyzerDispatchTubeEventArgs> TubeDispatched
        {
            add { this.tubeDispatched += value; }
            remove { this.tubeDispatched -= value; }
        }

        public event EventHandler<TubeOrderEventArgs> TubeOrderPutInUse
        {
            add { this.tubeOrderPutInUse += value; }
            remove { this.tubeOrderPutInUse -= value; }
        }

        public event EventHandler<InstrumentTypeChangedEventArgs> InstrumentTypeChanged
        {
            add { this.instrumentTypeChanged += value; }
            remove { this.instrumentTypeChanged -= value; }
        }

        public event EventHandler RackCacheDispatched
        {
            add { this.rackCacheDispatched += value; }
            remove { this.rackCacheDispatched -= value; }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Modify the event data when taking out a whole rack, so that the tubes still known
        /// on that rack are reported with their positions and scanned codes.
        /// </summary>
        internal EvtCarrierUnmount FitTubeInfoWhenUnload(EvtCarrierUnmount srcEvt)
        {
            // The lock covers both the read of the tracked tubes and the write-back into the
            // event, so other code that locks SyncObj sees either the old tube data or the fully
            // merged data.
            lock (SyncObj)
            {
                // When unmounting is not reported per rack, the event is returned untouched.
                if (!IsCarrierUnmountByRack) return srcEvt; // Only support rack event.
                string rackIdentifier = srcEvt.CarrierIdentifier;
                // A missing rack identifier could match no tracked tube, so the event is returned
                // as it came.
                if (string.IsNullOrEmpty(rackIdentifier)) return srcEvt;

                // The tube number of the Empty entry serves as the marker for an unused slot in
                // the firmware array.
                CommonTubeOpInfo invalidCommonTubeOpInfo = CommonTubeOpInfo.Empty;
                CommonTubeOpInfo[] tubeInfos = srcEvt.TubeInfo;
                // Clamps TubeCount into 0..tubeInfos.Length so a bad count never indexes past the
                // array; for example a count of 12 with 10 entries reads 10, and a negative count
                // reads none.
                int tubeCount = Math.Min(tubeInfos.Length, Math.Max(0, srcEvt.TubeCount));
                List<CommonTubeOpInfo> reportedTubes = new List<CommonTubeOpInfo>();
                // Walks only the clamped count, so slots beyond TubeCount are ignored even when
                // the array is longer.
                for (int i = 0; i < tubeCount; i++)
                {
                    CommonTubeOpInfo commonTubeOpInfo = (i >= 0 && i < tubeInfos.Length) ? tubeInfos[i] : CommonTubeOpInfo.Empty;
                    CommonTubeInfo commonTubeInfo = commonTubeOpInfo.TubeInfo;
                    CommonTubePosition pos = commonTubeInfo.Pos;
                    // Drops slots whose tube number equals the Empty marker, so unused array
                    // entries never reach the merged result.
                    if (pos.TubeNo != invalidCommonTubeOpInfo.TubeInfo.Pos.TubeNo)    // Skip empty items.
                    {
                        reportedTubes.Add(commonTubeOpInfo);
                    }
                }

                // Tracked tubes are matched to the event by rack identifier only.
                var allTubes = this.tubes.Where(t => t.Position.RackIdentifier == rackIdentifier).ToList();
                var newlist = new List<CommonTubeOpInfo>();
                foreach (var t in allTubes)
                {
                    var position = t.Position;
                    // Adds only tubes with a known slot number that the firmware did not report.
                    // For example, if the firmware reports tubes 1 and 3 and tubes 1, 2 and 3 are
                    // tracked, only tube 2 is considered.
                    if (position.TubeID.HasValue && !reportedTubes.Any(p => p.TubeInfo.Pos.TubeNo == position.TubeID.Value))
                    {
                        var id = t.LastScanCode;
                        // A tracked tube with no scanned code is not reported, since it has no
                        // sample identifier to put in the entry.
                        if (!string.IsNullOrEmpty(id))
                        {
                            // The entry's sample identifier is the last scanned code, with the
                            // tube's item type converted to its native value.
                            SampleIdentifier sampleId = new SampleIdentifier
                            {
                                SampleId = id,
                                ItemType = NativeCommportConvertor.ToNativeItemType(t.ItemType),
                            };
                            // The position comes from the tracked tube, so the rebuilt entry
                            // carries the same rack and slot the analyzer holds for it.
                            CommonTubeInfo tubeInfo = new CommonTubeInfo
                            {
                                Pos = NativeCommportConvertor.ToNativeCommonPosition(t.Position),
                                Id = sampleId,
                            };
                            // Rebuilt entries carry an empty operation-info string, because they
                            // come from tracking state and not from a firmware operation.
                            CommonTubeOpInfo tube = new CommonTubeOpInfo
                            {
                                TubeInfo = tubeInfo,
                                OpInfo = string.Empty,
                            };
                            newlist.Add(tube);
                        }
                    }
                }

                // Firmware entries come first in the concatenation, and LINQ orderby is stable, so
                // equal tube numbers keep that order. For example, reported tubes 3 and 1 plus
                // added tube 2 give 1, 2, 3. The array is then written into srcEvt by ref before
                // the lock is released.
                CommonTubeOpInfo[] result = (from t in reportedTubes.Concat(newlist) orderby t.TubeInfo.Pos.TubeNo select t).ToArray();

                // Write back the firmware data.
                AutoExamChannelNativeMethods.SetCarrierUnmountTubeInfo(ref srcEvt, result);
            }

            // Returns srcEvt as updated by the write-back, or unchanged when an early check
            // returned it first.
            return srcEvt;
        }

        #endregion
    }
}
