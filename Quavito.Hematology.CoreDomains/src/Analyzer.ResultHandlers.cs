/*
 * Handles results that instruments push through a data channel: blood routine counts, QC results
 * and QC sets, CRP results, smear results, error results, parameter queries and third-party
 * scanning queries. It also builds rack-cache sync queries and sends tube resolve-state
 * notifications. The result handlers follow one path. They look up the matching IVD by serial
 * number or name, fit instrument names and units onto the results, and work out a tiny-whole-blood
 * block policy. They then dispatch the tube and raise this analyzer's matching event when a sample
 * ID is present. In a finally block they confirm the result back to the sending IDataChannel when
 * the raised args ask for handling, and they log the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// A class represent the analyzer
    /// </summary>
    partial class Analyzer : EntityObjectRoot<string>, IAnalyzer
    {
        #region Private Methods

        /// <summary>
        /// Serial number takes precedence: when serialNo is non-empty only SerialNo is compared,
        /// and ivdName is ignored even if that finds nothing. The name is used only when the serial
        /// is empty. Returns null when both are empty or nothing matches. Example: serial "S1" with
        /// name "N" returns the IVD whose SerialNo is "S1" or null, never one named "N".
        /// </summary>
        private IVD MatchIvd(string serialNo, string ivdName)
        {
            if (string.IsNullOrEmpty(serialNo) && string.IsNullOrEmpty(ivdName)) { return null; }

            IVD finIvd = null;
            // Locks on this instance while enumerating ivds, so the lookup is serialized with any
            // other code that locks the same object.
            lock (this)
            {
                if (!string.IsNullOrEmpty(serialNo))
                {
                    finIvd = this.ivds.FirstOrDefault(i => i.SerialNo == serialNo);
                }
                else
                {
                    finIvd = this.ivds.FirstOrDefault(i => i.Name == ivdName);
                }
            }

            return finIvd;
        }

        /// <summary>
        /// True only when the blood mode is TinyWholeBlood and re-examination is not allowed. A
        /// null specification counts as not allowing it, so TinyWholeBlood with a null
        /// specification blocks.
        /// </summary>
        private bool IsTinyWholeBloodAutoReexamBlock(
            BloodMode blood,
            SampleAnalyzeSpecification specification)
        {
            var allowReexam = specification != null
                && specification.AllowTinyWholeBloodReexam;
            var isBlock = blood == BloodMode.TinyWholeBlood
                && !allowReexam;
            return isBlock;
        }

        /// <summary>
        /// Turns the block check into a policy object for DispatchTubeWhenFinishCounting. Null
        /// means no blocking. Otherwise the reason is AutoTinyWholeBloodLimit with a null second
        /// argument.
        /// </summary>
        internal TubeBlockActionPolicy GetTinyWholeBloodLimitTubePolicy(
            BloodMode blood,
            SampleAnalyzeSpecification specification)
        {
            if (!IsTinyWholeBloodAutoReexamBlock(blood, specification)) { return null; }
            else
            {
                return new TubeBlockActionPolicy(TubeBlockModeReason.AutoTinyWholeBloodLimit, null);
            }
        }

        /// <summary>
        /// Reads the specification from AnalyzeHelper on every call rather than caching it, so each
        /// arriving result sees the current setting. Being internal virtual, it can be overridden.
        /// </summary>
        internal virtual SampleAnalyzeSpecification GetAnalyzeSpecification()
        {
            return AnalyzeHelper.GetSampleAnalyzeSpecification();
        }
        #endregion Private Methods

        #region Public Event ResultArrived

        /// <summary>
        /// 机器推送血常规结果时的处理
        /// </summary>
        private void OnBloodCtrArrived(object sender, BaseResultEventArgs eArgs)
        {
            // Everything is declared before the try so that the finally block can confirm and log
            // with whatever was filled in before a return or an exception.
            AnalyzerResult ctrResult = null;
            AnalyzerResults ctrResults = null;
            IVD ivd = null;
            SampleInfo si = null;
            InstrumentType instrumentType = InstrumentType.None;
            string instrumentName = string.Empty;
            string instrumentSN = string.Empty;
            string analyzeMode = string.Empty;
            BloodMode blood = BloodMode.None;
            TubeBlockActionPolicy blockPolicy = null;
            TubePosition tubePosition = null;
            DateTime analyzeTime = DateTimeHelper.Now;

            EventHandler<AnalyzerResultEventArgs> resultArrivedHandler = null;
            EventHandler<AnalyzerResultsEventArgs> resultsArrivedHandler = null;
            EventHandler<InstrumentTypeChangedEventArgs> instrumentTypeChangedHandler = null;

            //flag
            bool isHandlerExists = false;
            bool confirmCtrResultRes = false;

            //event args need later notify, add it to data center. 
            AnalyzerResultEventArgs eArgsSingle = null;
            AnalyzerResultsEventArgs eArgsMulti = null;

            try
            {
                List<AnalyzerResultBase> results = null;
                // The args are either a single blood routine result or a set of results. The else
                // branch casts to AnalyzerResultsEventArgs, so any other subtype of
                // BaseResultEventArgs throws InvalidCastException there.
                if (eArgs is AnalyzerResultEventArgs)
                {
                    var bloodRoutineArgs = (AnalyzerResultEventArgs)eArgs;
                    ctrResult = bloodRoutineArgs.Result;

                    si = ctrResult.SampleInfo;
                    // AnalyseTime is nullable and .Value is read directly, so a result must carry
                    // an analyse time to get past this point.
                    analyzeTime = ctrResult.AnalyzeInfo.AnalyseTime.Value;
                    instrumentType = ctrResult.AnalyzeInfo.InstrumentType;
                    instrumentName = ctrResult.AnalyzeInfo.InstrumentName;
                    instrumentSN = ctrResult.AnalyzeInfo.InstrumentSerialNo;
                    analyzeMode = ctrResult.AnalyzeInfo.AnalyseMode;
                    blood = ctrResult.AnalyzeInfo.BloodMode;
                    tubePosition = ctrResult.AnalyzeInfo.TubePosition;
                    results = new List<AnalyzerResultBase>() { ctrResult };
                }
                else
                {
                    var bloodRoutineMutiArgs = (AnalyzerResultsEventArgs)eArgs;
                    ctrResults = bloodRoutineMutiArgs.Results;
                    si = ctrResults.SampleInfo;
                    analyzeTime = ctrResults.AnalyzeTime.Value;
                    instrumentType = ctrResults.InstrumentType;
                    instrumentName = ctrResults.InstrumentName;
                    instrumentSN = ctrResults.InstrumentSerialNo;
                    analyzeMode = ctrResults.AnalyzeMode;
                    blood = ctrResults.BloodMode;
                    tubePosition = ctrResults.TubePosition;
                    // In the multi case ctrResult is the first AnalyzerResult in the mixed list.
                    // It stays null when the list holds none, which skips the serial and FitResult
                    // steps below.
                    ctrResult = (AnalyzerResult)ctrResults.Results.FirstOrDefault(r => r is AnalyzerResult);
                    results = ctrResults.Results;
                }

                // When neither a single nor a multi result exists it returns early. The finally
                // block still runs and, with isHandlerExists still false, writes the failure log.
                if (ctrResult == null && ctrResults == null) { return; }

                ivd = MatchIvd(instrumentSN, instrumentName);

                // The IVD's own name wins over the name the instrument reported. The reported name
                // is used only when no IVD matched.
                var tempIvdName = ivd == null ? instrumentName : ivd.Name;
                FitTestsInstrumentName(tempIvdName, results);
                // Name fitting, unit conversion and normalization all run before any event is
                // raised, so subscribers receive results already in the current units.
                ConvertResultsToCurrentUnit(results);

                NormalizeParameterResults(results);

                // Only the blood routine result itself gets its serial number and remaining fields
                // fitted; other results in a multi set only go through the list-wide steps above.
                if (ctrResult != null)
                {
                    FitBloodRoutineInstrumentSerialNo(tempIvdName, ctrResult);
                    FitResult(ctrResult);
                }

                ItemSource item = ItemSource.Default;

                Tube ignored = null;
                // A null policy means the tube is dispatched without a tiny-whole-blood block.
                blockPolicy = this.GetTinyWholeBloodLimitTubePolicy(blood, this.GetAnalyzeSpecification());
                // The tube returned through the out parameter goes into the raised event args. The
                // item source is not used further in this handler.
                DispatchTubeWhenFinishCounting(
                    analyzeTime,
                    si.SampleID, si.ItemType,
                    instrumentSN,
                    tubePosition,
                    analyzeMode,
                    blockPolicy,
                    out item,
                    out ignored
                    );

                // Events are raised only for a non-empty sample ID. Without one, eArgsSingle and
                // eArgsMulti stay null, so the finally block sends no confirmation.
                if (!string.IsNullOrEmpty(si.SampleID))
                {
                    // The event raised matches the args type received: resultArrived for a single
                    // result, resultsArrived for a set, each carrying the source InnerID and
                    // handling flag.
                    if (eArgs is AnalyzerResultEventArgs)
                    {
                        resultArrivedHandler = this.resultArrived;
                        eArgsSingle = new AnalyzerResultEventArgs(
                            ctrResult, ignored,
                            srcInnerID: eArgs.InnerID,
                            srcIshandleResult: eArgs.IsHandleResult);
                        DelegateHelper.RaiseEvent(resultArrivedHandler, this, eArgsSingle);
                    }
                    else
                    {
                        resultsArrivedHandler = this.resultsArrived;
                        eArgsMulti = new AnalyzerResultsEventArgs(
                            ctrResults, ignored,
                            srcInnerID: eArgs.InnerID,
                            srcIshandleResult: eArgs.IsHandleResult);
                        DelegateHelper.RaiseEvent(resultsArrivedHandler, this, eArgsMulti);
                    }
                }

                // The handler is read even when the type does not change, because its presence is
                // part of the isHandlerExists check below.
                instrumentTypeChangedHandler = this.instrumentTypeChanged;
                // The stored instrument type is updated only for an IVD of the blood routine
                // series whose type differs from the one reported. The IVD is changed first, then
                // subscribers are told the name, serial and new type.
                if (ivd != null && InstrumentSerials.BloodRoutineSerial.HasInstrument(ivd.InstrumentType)
                    && ivd.InstrumentType != instrumentType)
                {
                    ivd.InstrumentType = instrumentType;
                    DelegateHelper.RaiseEvent(
                        instrumentTypeChangedHandler, this,
                        new InstrumentTypeChangedEventArgs(ivd.Name, ivd.SerialNo, instrumentType));
                }

                // Success for logging needs both a result handler and an instrument-type handler.
                // If either is missing, the finally block writes the diagnostic log.
                isHandlerExists = (resultArrivedHandler != null || resultsArrivedHandler != null) && instrumentTypeChangedHandler != null;
            }
            finally
            {
                // Confirmation sits in finally so that it still happens if a subscriber throws
                // after the args were built. Only one of eArgsSingle and eArgsMulti can be
                // non-null, so at most one confirmation is sent.
                if (eArgsSingle != null && eArgsSingle.IsHandleResult)
                {
                    confirmCtrResultRes = ConfirmCtrResult(sender as IDataChannel, ctrResult, eArgs.InnerID);
                }
                if (eArgsMulti != null && eArgsMulti.IsHandleResult)
                {
                    confirmCtrResultRes = ConfirmCtrResult(sender as IDataChannel, ctrResults, eArgs.InnerID);
                }

                // RecordInfoIf writes only when its condition is true, so this logs only when
                // isHandlerExists is false, including after early returns and exceptions.
                GenericLogger<TraceLogger>.RecordInfoIf(!isHandlerExists, "Analyzer.OnBloodCtrArrived:fail, result is {0}, ivd is {1}, si is {2}, InstrumentName is {3}, handler is {4}. instrumentTypeChangedHandler is {5}, confirmCtrResultRes is {6}, innerID is {7}, analyzeMode is {8}, tubeBlockPolicy is {9}.",
                    ctrResult, ivd, si, instrumentName, resultArrivedHandler, instrumentTypeChangedHandler, confirmCtrResultRes, eArgs.InnerID, analyzeMode, blockPolicy);
            }
        }

        #endregion Public Event ResultArrived

        #region Private Event DataCenter Bloods

        /// <summary>
        /// 机器推送血球质控结果时的处理(不安全)
        /// </summary>
        private void OnQCSingleSetArrivedUnsafe(object sender, DataCenterHandleBloodQcSingleSetArrivedEventArgs e)
        {
            // The native QC set is read before the try so that the finally block can log it in
            // every case.
            DataTransNativeMethods.CmdSetCommonQcLjSingleFile newQcSet = e.QcrSet;

            //flag
            bool isSuccess = false;

            try
            {
                //audit
                if (newQcSet.SerialNo == string.Empty)
                {
                    return;
                }

                // With no subscriber attached, nothing is raised and the outcome is logged as not
                // successful.
                if (this.qcSingleSetArrived == null) { return; }

                DelegateHelper.RaiseEvent(this.qcSingleSetArrived, this, e);

                isSuccess = true;
            }
            finally
            {
                // This log is written on every call, success or not, along with the parse flag
                // carried by the args.
                GenericLogger<TraceLogger>.RecordInfo("Analyzer.OnBloodQCSingleSetArrivedUnsafe:{0},parseFlag:{1}, result is {2}.", isSuccess, e.ParseFlag, newQcSet);
            }
        }
        #endregion Private Event DataCenter Bloods

        #region Public Event QcrArrived

        /// <summary>
        /// 机器推送血球质控结果时的处理
        /// </summary>
        private void OnBloodQcrArrived(object sender, AnalyzerQCResultEventArgs e)
        {
            //parameters
            AnalyzerQCResult qcResult = null;

            //flag
            bool isSuccess = false;
            bool confirmQcrResultRes = false;

            AnalyzerQCResultEventArgs eArgs = null;

            try
            {
                qcResult = e.Result;
                if (qcResult == null) { return; }
                // Only Levey-Jennings (LJ) QC results are forwarded. Any other QC type returns
                // early and is logged as a failure.
                if (qcResult.QualityInfo.QCType != QCType.LJ) { return; }

                FitQCResult(qcResult);

                // The args copy the source InnerID and handling flag, so confirmation in finally
                // follows what the sender asked for.
                eArgs = new AnalyzerQCResultEventArgs(qcResult, srcInnerID: e.InnerID, srcIshandleResult: e.IsHandleResult);
                DelegateHelper.RaiseEvent(this.qcResultArrived, this, eArgs);

                isSuccess = true;
            }
            finally
            {
                if (eArgs != null && eArgs.IsHandleResult)
                {
                    // The confirmation timestamp is the TestTime of the first entry in Tests.
                    // ToList()[0] throws on an empty collection, so a handled result must hold at
                    // least one test.
                    QCResultInfo qcrInfo = qcResult.Tests.Values.ToList()[0];
                    confirmQcrResultRes = ConfirmQcrResult(sender as IDataChannel, qcResult, e.InnerID, qcrInfo.TestTime);
                }

                // Unlike the blood routine handler, this one logs only on failure, meaning an
                // early return or an exception before isSuccess is set.
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Analyzer.OnBloodQcrArrived:fail, result is {0}, confirmQcrResultRes is {1}.",
                        qcResult, confirmQcrResultRes);
                }
            }
        }
        #endregion Public Event QcrArrived

        #region Private Event DataCenter Crp

        /// <summary>
        /// 机器推送CRP质控结果时的处理(不安全)
        /// </summary>
        private void OnCrpQcrArrivedUnsafe(object sender, DataCenterHandleCrpQcrArrivedEventArgs e)
        {
            //parameters
            AnalyzerQCResult qcResult = null;

            //flag
            bool isSuccess = false;
            bool confirmQcrResultRes = false;

            AnalyzerQCResultEventArgs eArgs = null;

            try
            {
                // The native CRP QC record is converted to the common QC result type. A null
                // conversion ends processing and is logged as a failure.
                qcResult = NativeDataTransConverter.ToAnalyzerQCResult(e.Qcr);
                if (qcResult == null) { return; }
                if (qcResult != null && qcResult.QualityInfo.QCType != QCType.LJ) { return; }

                FitQCResult(qcResult);

                // InnerID comes from the native record's info block, and the handling flag is
                // given as false rather than taken from the incoming args.
                eArgs = new AnalyzerQCResultEventArgs(qcResult, srcInnerID: e.Qcr.info.InnerID, srcIshandleResult: false);
                DelegateHelper.RaiseEvent(this.qcResultArrived, this, eArgs);

                isSuccess = true;
            }
            finally
            {
                if (eArgs != null && eArgs.IsHandleResult)
                {
                    // The confirmation time is the native test date-time converted to a nullable
                    // DateTime.
                    confirmQcrResultRes = ConfirmQcrResult(sender as IDataChannel, qcResult, e.Qcr.info.InnerID, e.Qcr.result.testDateTime.ToNullableDateTime());
                }

                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Analyzer.OnCrpQcrArrivedUnsafe:fail, result is {0}, isSuccess is {1}, confirmCRPQcrResultRes is {2}.",
                        qcResult, isSuccess, confirmQcrResultRes);
                }
            }
        }
        #endregion Private Event DataCenter Crp

        #region Public Event CRPArrived

        /// <summary>
        /// 机器推送crp结果时的处理
        /// </summary>
        private void OnCRPArrivedUnsafe(object sender, CRPResultEventArgs e)
        {
            AnalyzerCrpResult ctrResult = null;
            EventHandler<CRPResultEventArgs> resultArrivedHandler = null;

            IVD ivd = null;
            SampleInfo si = null;
            CrpAnalyseInfo ai = null;
            TubeBlockActionPolicy blockPolicy = null;

            //flag
            bool isHandlerExists = false;
            bool isSuccess = false;

            //event args need later notify, add it to data center. 
            CRPResultEventArgs eArgs = null;
            try
            {
                ctrResult = e.Result;

                if (ctrResult == null) { return; }

                si = ctrResult.SampleInfo;
                ai = ctrResult.AnalyzeInfo;

                // IVD resolution follows the blood routine handler. The helpers take lists, so the
                // single CRP result is wrapped in a one-item list. No normalization or FitResult
                // step is applied here.
                ivd = MatchIvd(ai.InstrumentSerialNo, ai.InstrumentName);
                var tempName = ivd == null ? ai.InstrumentName : ivd.Name;
                FitTestsInstrumentName(tempName, new List<AnalyzerResultBase>() { ctrResult });
                ConvertResultsToCurrentUnit(new List<AnalyzerResultBase>() { ctrResult });

                ItemSource item = ItemSource.Default;
                Tube ignored = null;

                // The block policy uses the blood mode recorded on the CRP analyse info. "CRP" is
                // passed as the analyze mode for dispatching.
                blockPolicy = this.GetTinyWholeBloodLimitTubePolicy(
                        ai.BloodMode, this.GetAnalyzeSpecification());
                DispatchTubeWhenFinishCounting(
                    ai.AnalyseTime.Value,
                    si.SampleID, si.ItemType,
                    ai.InstrumentSerialNo,
                    ai.TubePosition,
                    "CRP",
                    blockPolicy,
                    out item,
                    out ignored);

                // The crpArrived event is raised only for a non-empty sample ID, so without one no
                // confirmation follows in finally.
                if (!string.IsNullOrEmpty(si.SampleID))
                {
                    resultArrivedHandler = this.crpArrived;
                    eArgs = new CRPResultEventArgs(ctrResult, ignored, srcInnerID: e.InnerID, srcIshandleResult: e.IsHandleResult);
                    DelegateHelper.RaiseEvent(resultArrivedHandler, this, eArgs);
                }

                isHandlerExists = resultArrivedHandler != null;
            }
            finally
            {
                if (eArgs != null && eArgs.IsHandleResult)
                {
                    // isSuccess here holds the confirmation result, not whether the event was
                    // raised, and is written to the log as such.
                    isSuccess = ConfirmCRPResult(sender as IDataChannel, ctrResult, e.InnerID);
                }

                // The log is written only when no crpArrived handler was found or processing
                // stopped before the handler was read.
                GenericLogger<TraceLogger>.RecordInfoIf(!isHandlerExists, "Analyzer.OnCRPArrivedUnsafe:fail, result is {0}, ivd is {1}, si is {2}, ai is {3}, handler is {4}, confirmCRPResultRes is {5}, tubeBlockPolicy is {6}.",
                    ctrResult, ivd, si, ai, resultArrivedHandler, isSuccess, blockPolicy);
            }
        }

        /// <summary>
        /// 机器推送CRP错误结果时的处理
        /// </summary>
        private void OnErrorCRPArrivedUnsafe(object sender, DataCenterHandleBloodCRPArrivedEventArgs e)
        {
            //flag
            bool isSuccess = false;

            try
            {
                // Error CRP results are confirmed straight back to the sending channel without
                // raising any event. A sender that is not an IDataChannel leaves isSuccess false.
                IDataChannel i = sender as IDataChannel;
                if (i == null)
                {
                    return;
                }

                isSuccess = i.DataCenterConfirmErrorCRPResult(e.Crp);
            }
            finally
            {

                // Always logs, reading identifiers from e.Crp.CrpInfo, so e.Crp must be non-null
                // even when the sender check fails.
                GenericLogger<TraceLogger>.RecordInfo("Analyzer.OnErrorCRPArrivedUnsafe:isSuccess is {0}, instrumentSerialNo is {1}, sampelID is {2}, createTime is {3}, innerID is {4}",
                    isSuccess,
                    e.Crp.CrpInfo.Serialno,
                    e.Crp.CrpInfo.SampleId,
                    e.Crp.CrpInfo.AnalyzeDateTime,
                    e.Crp.CrpInfo.InnerID);
            }

        }

        #endregion Public Event CRPArrived

        #region Public Event CTRArrivedError

        /// <summary>
        /// 机器推送报错结果时的处理
        /// </summary>
        private void OnErrorCtrArrived(object sender, ErrorCountResultEventArgs eArgs)
        {
            bool isSuccess = false;
            IDataChannel iDataChannel = sender as IDataChannel;

            // The result is taken before the try so its fields are available to the log in finally
            // whatever happens.
            ErrorCountResult result = eArgs.Results;
            try
            {
                if (iDataChannel == null)
                {
                    return;
                }

                // The error count result is only confirmed to the channel; no event is raised for
                // it.
                isSuccess = iDataChannel.DataCenterConfirmErrorCtrResult(result);
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Analyzer.OnErrorSmearResultArrived:isSuccess is {0}, instrumentSerialNo is {1}, sampelID is {2}, createTime is {3}, innerID is {4}",
                               isSuccess,
                               result.InstrumentSerialNo,
                               result.SampleID,
                               result.AnalyseTime,
                              result.InnerID);
            }
        }

        #endregion Public Event CTRArrivedError

        #region Public Event CTRArrivedError

        /// <summary>
        /// 机器推送查询参数结果时的处理(不安全)
        /// </summary>
        private void OnQueryParamArrivedUnsafe(object sender, QueryParamResultEventArgs e)
        {
            //flag
            bool isSuccess = false;

            try
            {
                // The args are forwarded unchanged to queryParamResult subscribers.
                DelegateHelper.RaiseEvent(this.queryParamResult, this, e);

                isSuccess = true;
            }
            finally
            {
                // isSuccess is set only after raising returns, so this logs only when raising
                // threw. The exception still propagates after the log.
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Analyzer.OnBloodCtrArrivedUnsafe:fail, e is {0}, isSuccess is {1}.",
                        e, isSuccess);
                }
            }
        }

        /// <summary>
        /// 机器推送smear结果时的处理
        /// </summary>
        private void OnSmearResultArrived(object sender, SmearResultEventArgs e)
        {
            AnalyzerSmearResult ctrResult = null;
            EventHandler<SmearResultEventArgs> resultArrivedHandler = null;

            IVD ivd = null;
            SampleInfo si = null;
            SmearAnalyseInfo ai = null;
            TubeBlockActionPolicy blockPolicy = null;

            //flag
            bool isHandlerExists = false;
            bool isSuccess = false;

            //event args need later notify, add it to data center. 
            SmearResultEventArgs eArgs = null;
            try
            {
                ctrResult = e.Result;

                if (ctrResult == null) { return; }

                si = ctrResult.SampleInfo;
                ai = ctrResult.AnalyzeInfo;

                ivd = MatchIvd(ai.InstrumentSerialNo, ai.InstrumentName);
                // Unlike the CRP handler, the matched IVD name is written back onto the result's
                // own analyse info, so subscribers see the IVD name.
                ai.InstrumentName = ivd == null ? ai.InstrumentName : ivd.Name;

                ItemSource item = ItemSource.Default;
                Tube ignored = null;
                blockPolicy = this.GetTinyWholeBloodLimitTubePolicy(
                       ai.BloodMode, this.GetAnalyzeSpecification());
                // Smear results are dispatched with the fixed analyze mode "SMST" and the same
                // tiny-whole-blood block policy.
                DispatchTubeWhenFinishCounting(
                    ai.AnalyseTime.Value,
                    si.SampleID, si.ItemType,
                    ai.InstrumentSerialNo,
                    ai.TubePosition,
                    "SMST",
                    blockPolicy,
                    out item,
                    out ignored);

                if (!string.IsNullOrEmpty(si.SampleID))
                {
                    resultArrivedHandler = this.smearResultArrived;
                    // The item source returned by dispatching is stamped onto the result before it
                    // is raised, which only this handler does.
                    ctrResult.ItemSource = item;
                    eArgs = new SmearResultEventArgs(ctrResult, ignored, srcInnerID: e.InnerID, srcIshandleResult: e.IsHandleResult);
                    DelegateHelper.RaiseEvent(resultArrivedHandler, this, eArgs);
                }

                isHandlerExists = resultArrivedHandler != null;
            }
            finally
            {
                if (eArgs != null && eArgs.IsHandleResult)
                {
                    // Confirmation runs only when args were built, that is when a sample ID was
                    // present, and when they request handling.
                    isSuccess = ConfirmSmearResult(sender as IDataChannel, ctrResult, e.InnerID);
                }

                GenericLogger<TraceLogger>.RecordInfoIf(!isHandlerExists, "Analyzer.OnSmearResultArrived:fail, result is {0}, ivd is {1}, si is {2}, ai is {3}, handler is {4}, confirmSmearResultRes is {5}, tubeBlockPolicy is {6}.",
                    ctrResult, ivd, si, ai, resultArrivedHandler, isSuccess, blockPolicy);
            }
        }

        /// <summary>
        /// 机器推送smear错误结果时的处理
        /// </summary>
        private void OnErrorSmearResultArrived(object sender, DataCenterHandleSmearResultArrivedEventArgs e)
        {
            //flag
            bool isSuccess = false;

            try
            {
                // Error smear results are confirmed straight to the sending channel. A non-channel
                // sender leaves isSuccess false and only logs.
                IDataChannel i = sender as IDataChannel;
                if (i == null)
                {
                    return;
                }

                isSuccess = i.DataCenterConfirmErrorSmearResult(e.Result);
            }
            finally
            {

                // Always logs, reading fields from e.Result, so e.Result must be non-null for the
                // log itself not to throw.
                GenericLogger<TraceLogger>.RecordInfo("Analyzer.OnErrorSmearResultArrived:isSuccess is {0}, instrumentSerialNo is {1}, sampelID is {2}, createTime is {3}, innerID is {4}",
                    isSuccess,
                    e.Result.Serialno,
                    e.Result.SampleId,
                    e.Result.SmearFinishTime,
                    e.Result.InnerID);
            }
        }

        /// <summary>
        /// Forwards third-party scanning work-sheet queries unchanged to subscribers, logging only
        /// when raising throws.
        /// </summary>
        private void OnAnalyzerThirdPartyScanningQueryWorkSheet(object sender, AnalyzerThirdPartyScanningQueryEventArgs e)
        {
            //flag
            bool isSuccess = false;
            try
            {
                DelegateHelper.RaiseEvent(this.AnalyzerThirdPartyScanningQueryWorkSheet, this, e);
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Analyzer.OnAnalyzerHemaScanningQueryWorkSheet:fail, AnalyzerHemaScanningQueryEventArgs is {0}, isSuccess is {1}.",
                        e, isSuccess);
                }
            }
        }

        #region Rack Sync To External Request
        /// <summary>
        /// Flattens the racks in a sync request into one query list. Only the first ValidRackCount
        /// entries of Cache are read, so that count must not exceed the cache length. A null
        /// argument yields an empty list rather than null.
        /// </summary>
        private List<AnalyzerQuery> GetRackCacheSynQueryInfo(SynRackCacheEventsArgs synArgs)
        {

            List<AnalyzerQuery> result = new List<AnalyzerQuery>();

            if (synArgs == null)
            {
                return result;
            }

            for (int i = 0; i < synArgs.Info.ValidRackCount; i++)
            {
                result.AddRange(GetRackCacheSynQueryInfo(synArgs.Info.Cache[i]));
            }
            return result;
        }

        /// <summary>
        /// Produces one query per non-empty tube sample ID among the rack's ten slots. Shelf
        /// number, rack identifier and a blank shelf code come from the rack.
        /// </summary>
        private List<AnalyzerQuery> GetRackCacheSynQueryInfo(AutoExamChannelNativeMethods.Rack synRack)
        {
            List<AnalyzerQuery> result = new List<AnalyzerQuery>();

            var sampleIds = new List<string>()
            {
                synRack.TubeSampleID1,
                synRack.TubeSampleID2,
                synRack.TubeSampleID3,
                synRack.TubeSampleID4,
                synRack.TubeSampleID5,
                synRack.TubeSampleID6,
                synRack.TubeSampleID7,
                synRack.TubeSampleID8,
                synRack.TubeSampleID9,
                synRack.TubeSampleID10,               
            };

            // The counter advances before the empty check, so TubeNo is the 1-based slot position
            // and not a count of queries. Example: if only TubeSampleID3 is set, one query
            // results, with TubeNo 3.
            int i = 0;
            foreach (string s in sampleIds)
            {
                i++;
                if (!string.IsNullOrEmpty(s))
                {
                    var temp = new AnalyzerQuery(s, null, ItemType.None,string.Empty,string.Empty);
                    // A negative native shelf number becomes a null ShelfNo, while 0 and above are
                    // kept.
                    temp.ShelfNo = synRack.Shelfno >= 0 ? (int?)synRack.Shelfno : null;
                    temp.TubeNo = i;
                    temp.ShelfCode = string.Empty;
                    temp.RackIdentifier = synRack.RackIdentifier;
                    result.Add(temp);
                }
            }

            return result;
        }
        #endregion

        #endregion Public Event CTRArrivedError


        #region publish tube resolved state

        /// <summary>
        /// Builds the native resolve states on the calling thread, then sends them from an
        /// asynchronously invoked delegate so the caller does not wait for the notifications.
        /// </summary>
        internal void BeginNotifyTubesResolved(List<Tube> resolvingTubes)
        {
            Action work = null;
            {
                var tubeStates = this.GetResolvingTubesStateInfo(resolvingTubes);

                // Returns without queuing work when no state list exists.
                if (tubeStates == null || tubeStates.Count < 0) { return; }

                // The closure captures the list already built, so later changes to resolvingTubes
                // do not affect what is sent. States are sent one by one in list order.
                work = () =>
                {
                    tubeStates.ForEach(n =>
                    {
                        SendResovleStateNotify(n);
                    });
                };

                // BeginInvoke is called with no callback and no state, and EndInvoke is never
                // called.
                work.BeginInvoke(null, null);
            }
        }

        /// <summary>
        /// Maps each tube to a native resolve state marked UnResolved, keyed by its last scan code
        /// with no item type and its native position. Null or empty input returns an empty list,
        /// not null.
        /// </summary>
        internal List<AutoExamChannelNativeMethods.ResolveState> GetResolvingTubesStateInfo(List<Tube> resolvingTubes)
        {
            var resolvingTubeStates = new List<AutoExamChannelNativeMethods.ResolveState>();

            if (resolvingTubes == null || resolvingTubes.Count <= 0) { return resolvingTubeStates; }

            foreach (var t in resolvingTubes)
            {
                var id = AutoExamChannelNativeMethods.SampleIdentifier.Empty;
                id.SampleId = t.LastScanCode;
                id.ItemType = CommportGenericNativeDefine.SampleItemType.SAMPLE_ITEM_TYPE_NONE;

                var tubeState = AutoExamChannelNativeMethods.ResolveState.Empty;
                tubeState.Id = id;
                tubeState.State = AutoExamChannelNativeMethods.SampleResolveState.UnResolved;
                tubeState.Tubepos = t.Position.ToNativePosition();

                resolvingTubeStates.Add(tubeState);
            }

            return resolvingTubeStates;
        }

        #endregion publish tube resolved state
    }
}
