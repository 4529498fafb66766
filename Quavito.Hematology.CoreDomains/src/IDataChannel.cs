/*
 * Declares an internal data channel opened with an IP, port, receive and send directories, a data
 * directory and an InstrumentType, and closed with Close. Eighteen events deliver worksheet
 * queries, counts, CRP, smear and QC results, error variants, net state and IVD confirmations. The
 * DataCenterConfirm methods take matching result kinds back.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CoreDomains
{
    internal interface IDataChannel
    {
        #region properties

        /// <summary>
        /// The confirm methods for count, CRP, smear and QC results each take an innerID string,
        /// alongside this flag.
        /// </summary>
        bool AckWithInnerID { get; }

        NetState NetState { get; }

        VersionStatus VersionStatus { get; }

        IList<string> ActiveIvds { get; }//有效的IVDs serial

        #endregion

        #region events

        event EventHandler<AnalyzerQueryEventArgs> QueryWorkSheet;

        event EventHandler<AnalyzerQueryWorklistEventArgs> QueryWorkSheetMulti;

        event EventHandler<TubeOrderChangedEventArgs> WorkSheetStateChange;

        event EventHandler<BaseResultEventArgs> BloodCtrArrived;

        event EventHandler<ErrorCountResultEventArgs> ErrorCtrArrived;

        event EventHandler<DataCenterHandleBloodQcSingleSetArrivedEventArgs> QCSingleSetArrivedUnsafe;

        event EventHandler<AnalyzerQCResultEventArgs> BloodQcrArrived;

        event EventHandler<DataCenterHandleCrpQcrArrivedEventArgs> CrpQcrArrivedUnsafe;

        event EventHandler<QueryParamResultEventArgs> QueryParamResult;

        event EventHandler<CRPResultEventArgs> BloodCRPArrivedUnsafe;

        event EventHandler<DataCenterHandleBloodCRPArrivedEventArgs> ErrorBloodCRPArrivedUnsafe;

        event EventHandler<DataCenterHandleStartCountingEventArgs> StartCounting;

        event EventHandler<SmearResultEventArgs> SmearResultArrived;

        event EventHandler<DataCenterHandleSmearResultArrivedEventArgs> ErrorSmearResultArrived;

        event EventHandler<NetStateEventArgs> NetStateChanged;

        event EventHandler<DataCenterHandleConfirmIvdSerialnoEventArgs> ConfirmIvdSerialno;

        event EventHandler<DataCenterHandleA1cIvdCapabilityArrivedEventArgs> A1cIvdCapabilityArrived;

        event EventHandler<AnalyzerThirdPartyScanningQueryEventArgs> AnalyzerThirdPartyScanningQueryWorkSheet;
        #endregion

        #region functions

        /// <summary>
        /// protocolType is optional and may be left out.
        /// </summary>
        bool Open(string ip, int port, string receiveDir, string sendDir, string dataDirPath, InstrumentType type, string protocolType="");

        void SetInstrumentSerlNo(string serlNo);

        void Close();

        ReasonResult UpdateQCLJSingalSet(QCLJSetData data);

        /// <summary>
        /// Returns a nullable native ack, so callers must handle null as well as an ack.
        /// </summary>
        DataTransNativeMethods.AckCorrectCrp? CorrectCrpResult(DataTransNativeMethods.CmdCorrectCrp cmd);

        bool SynchronizeTime();

        bool DataCenterConfirmSmearResult(AnalyzerSmearResult analyzerResult, string innerID);

        /// <summary>
        /// The error confirmations take the error payload itself; none of them takes an innerID.
        /// </summary>
        bool DataCenterConfirmErrorSmearResult(DataTransNativeMethods.EvtSmearResult evtSmearResult);

        bool DataCenterConfirmErrorCRPResult(DataTransNativeMethods.CtrCRP ctrCRP);

        bool DataCenterConfirmCRPResult(AnalyzerCrpResult analyzerResult, string innerID);

        bool DataCenterConfirmCtrResult(object analyzerResult, string innerID);

        bool DataCenterConfirmErrorCtrResult(ErrorCountResult errorCountResult);

        /// <summary>
        /// The QC single-set command is passed back with an isOK flag.
        /// </summary>
        bool DataCenterConfirmQCSingleSetResult(DataTransNativeMethods.CmdSetCommonQcLjSingleFile cmd, bool isOK);

        /// <summary>
        /// testTime is nullable and may be passed as null.
        /// </summary>
        bool DataCenterConfirmQcrResult(AnalyzerQCResult analyzerQCResult, string innerID, DateTime? testTime);

        bool DataCenterSynchronizeQCOutOfControlStatus(QCInstumentOutOfControlStatus instrumntQCStatus);
        #endregion
    }
}
