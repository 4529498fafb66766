/*
 * Exposes quality-control operations to remote clients as a WCF service contract. Every member of
 * IQCManagementApp appears here with a leading string clientid and otherwise the same parameter
 * types. The one exception in naming is GetCurrentLJSetModel, which is published as
 * GetLJQCSetModel. Because the application interface has parameterless getters whose answers
 * depend on earlier Set calls, clientid is the only argument these operations share that can tell
 * one caller's selection from another's. Each parameter and return type has to be serializable by
 * WCF to cross the wire.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Clients bind to the Name given here, not to the interface name, so the .NET interface can be
    /// renamed without breaking clients, while changing Name breaks them.
    /// </summary>
    [ServiceContract(Name = "QCManagementDispatcher", Namespace = "http://hemalab.example/")]
    public interface IQCManagementDispatcher
    {
        /// <summary>
        /// Each operation is published under its method name, so names must stay unique within the
        /// contract, because WCF rejects two operations with the same name unless one of them is
        /// given a distinct Name.
        /// </summary>
        [OperationContract]List<InstrumentQCControlStautsSummary> GetInstumentQCOutOfControlStatus(string clientid);
        [OperationContract]string GetQcSetToken(string clientid, string instrumentSerialNo);
        [OperationContract] List<QCBatchSummary> QueryLJBatchSummaries(string clientid);
        [OperationContract]List<QCSetSummary> QueryLJSetSummaries(string clientid);
        [OperationContract]
        List<SyncQCSetSummary> QuerySyncLJSetSummaries(string clientid);

        [OperationContract]bool ValidateSampleId(string clientid, string sampleId, int batchNo, QCMaterialLevel level);
        /// <summary>
        /// The parameter is named qcChannelType here and checkQCChannelType in IQCManagementApp.
        /// WCF carries parameter names in the message, so renaming a parameter here changes what
        /// clients must send.
        /// </summary>
        [OperationContract]bool IVDDiffQCChannelHasSameSampleId(string clientid,string sampleId, InstrumentQCChannelType qcChannelType, string excludeBatchIdentifier);
        [OperationContract]ReasonResult SyncSingleLJSetToInstrument(string clientid,SyncQCSetSummary summary);
        [OperationContract]ReasonResult UpdateLJSet(string clientid, QCLJSetModel model);
        [OperationContract]QCChannelInfo GetMonthChannelInfo(string clientid, string batchId, CountChannelType channelType, string paraName);
        [OperationContract]bool SetCurrentIVD(string clientid, string serialNo, InstrumentQCChannelType qcChannelType, InstrumentType instrumentType);
        [OperationContract]bool SetCurrentQCType(string clientid, QCType type);
        [OperationContract]bool SetCurrentBatchNo(string clientid, int batchNo);
        [OperationContract]int GetCurrentBatchNo(string clientid);
        /// <summary>
        /// A dictionary of lists travels as a collection of key and value pairs, and the string
        /// array travels as an array, so a client receives copies and not shared references.
        /// </summary>
        [OperationContract]Dictionary<CountChannelType, List<string>> GetQCDisplayParams(string clientid, InstrumentQCChannelType instrumentQCChannelType, string[] analyseModes);
        [OperationContract]List<CountChannelType> GetCRPSerialQCCountChannel(string clientid);
        [OperationContract]Dictionary<QCLostRuleType, bool> GetQcLostControl(string clientid);
        [OperationContract]bool SetQCLostControl(string clientid, Dictionary<QCLostRuleType, bool> rule);
        [OperationContract]bool Is75CRPSeries(string clientid);

        [OperationContract]LJQCBatchModel GetLJSingleGraphModel(string clientid, QCPointSelectCondition selectCondition);
        [OperationContract]bool SetLJSingleGraphModelParamMeanSd(string clientid, QCParamVariableRange range, CountChannelType channelType);
        [OperationContract]bool SetLJSingleGraphModelParamConclusion(string clientid, QCParamOutOfControlConclusion conclusion, CountChannelType channelType);
        [OperationContract]bool SetLJSingleGraphModelNewBottlePoint(string clientid, string[] id, bool open, CountChannelType channelType);
        [OperationContract]bool SetLJMultiQCNewBottle(string clientid, string[] id, bool newBottle);

        /// <summary>
        /// This is the remote name for GetCurrentLJSetModel, and clientid is its only argument, so
        /// what it returns depends on the earlier SetCurrent calls.
        /// </summary>
        [OperationContract]
        QCLJSetModel GetLJQCSetModel(string clientid);
        [OperationContract]
        bool SetLJPointsForQC(string clientid, Dictionary<CountChannelType, List<string>> points);
        [OperationContract]LJQCBatchModel GetLJMultiQCModel(string clientid);
        /// <summary>
        /// Poll operations take the caller's version string and return only a bool, which is far
        /// less data than the LJQCBatchModel the matching Get operation returns.
        /// </summary>
        [OperationContract]bool PollLJMultiQCModel(string clientid, string oldVer);
        [OperationContract]bool PollLJSingleGraphQCModel(string clientid, string oldVer);
        [OperationContract]bool SetLJSingleGraphModelPointSelectCondition(string clientid, QCPointSelectCondition condition);
        [OperationContract]int MaxLJFileNO(string clientid);
        [OperationContract]int MaxLJPonits(string clientid);

        [OperationContract]DateTime SelectFirstAyalyzeTime(string clientid, string paraName, CountChannelType channelType);
        [OperationContract]DateTime SelectLastAnalyzeTime(string clientid, string paraName, CountChannelType channelType);

        /// <summary>
        /// These operations are listed in a different order from IQCManagementApp; order within a
        /// contract does not affect how clients bind to them.
        /// </summary>
        [OperationContract]QCStatisticCalResult GetLJParamStatisticCalResult(string clientid, QCComputeTargetValueCondition conditon);
        [OperationContract]QCParamVariableRange GetLJParamVariableRange(string clientid, QCComputeTargetValueCondition conditon);
        [OperationContract]QCChannelInfo GetLJSingleGraphModelChannelInfo(string clientid, CountChannelType channelType, QCParamVariableRange range, QCPointSelectCondition condition);

        [OperationContract]QCLJMonthlyGraphicModel  GetQCLJMonthlyGraphicModel(string clientid, QCPointSelectCondition selectCondition, QCMonthDisplayInfo displayInfo, InstrumentQCChannelType qcChannelType);
        [OperationContract]bool PollQCLJMonthlyGraphicModel(string clientid, string oldVer);
        /// <summary>
        /// The parameter named displayInfov is part of the message shape clients send, so renaming
        /// it changes the wire contract.
        /// </summary>
        [OperationContract]bool SetQCLJMonthlyGraphicModelCondition(string clientid, QCPointSelectCondition condition, QCMonthDisplayInfo displayInfov, InstrumentQCChannelType qcChannelType );
        [OperationContract]bool SetQCLJMonthlyGraphicModelParamMeanSd(string clientid,QCMonthlyGraphiclParamRangeInfo info);
        [OperationContract]QCChannelInfo GetQCLJMonthlyGraphicModelChannelInfo(string clientid,QCMonthlyGraphiclParamRangeInfo info);

        [OperationContract]bool RemoveAllQCPoints(string clientid);
        [OperationContract]bool RemoveQCPoints(string clientid, Dictionary<CountChannelType, List<string>> points);

        [OperationContract]bool Communicate(string clientid, CountChannelType channelType, string pointIdenty);

        /// <summary>
        /// The whole file goes inside one message as a byte array, so the binding's message size
        /// limits set how large a file can be.
        /// </summary>
        [OperationContract]ReadMqiFileResultInfo ReadMqiFile(string clientid, byte[] bytes, InstrumentType type, InstrumentQCChannelType instrumentQCChannelType);
        [OperationContract]QCLotNoParserResultInfo ParserQCLotNo(string clientid, string strLotNo);
        /// <summary>
        /// Returns a list of strings for the instruments it is given, and takes the set model and
        /// the target instrument list in the same call.
        /// </summary>
        [OperationContract]List<string> CopySet(string clientid, QCLJSetModel model, List<QCDetailInstrumentInfo> list);
        [OperationContract]bool SetPredefineValue(string clientid, Dictionary<CountChannelType, IList<QCParamVariableRange>> predefineValues);
        [OperationContract]Dictionary<CountChannelType, IList<QCParamVariableRange>> GetPredefineValue(string clientid, QCLimitMagnify limitMagnify);
        [OperationContract]QCLimitMagnify GetQCLimitMagnify(string clientid);
        [OperationContract]bool SetQCLimitMagnify(string clientid, QCLimitMagnify limitMagnify);

        [OperationContract]QCXBSetModel QueryXBDefaultSet(string clientid);
        [OperationContract]QCXBSetModel QueryXBSet(string clientid);
        [OperationContract]bool UpdateXBSet(string clientid, QCXBSetModel model);
        [OperationContract]XBQCBatchModel GetXBQCBatchModel(string clientid);

        [OperationContract]QCMqiModel OnLineDownloadMqiFile(string clientid, string fileNo, InstrumentQCChannelType qcChannelType);
        [OperationContract]List<string> GetLJQcAnalyseModes(string clientid, InstrumentType instrumentType, InstrumentQCChannelType instrumentQCChannelType);
        [OperationContract]Dictionary<SampleMode, List<BloodMode>> GetLJQcCountModes(string clientid, InstrumentType instrumentType, InstrumentQCChannelType instrumentQCChannelType);
        [OperationContract]List<QCDetailInstrumentInfo> GetLJQcCompatibleIVDs(string clientid, InstrumentQCChannelType instrumentQCChannelType, string currentAnalyseMode);
        [OperationContract]bool HCPExport(string clientid, CountChannelType channelType, string[] pointIdentifies, string filename);
        [OperationContract]string Export(string clientid, string identifer, DateTime srcStart, DateTime srcEnd);
        [OperationContract]QCMonthGraphDisplayInfo GetQCMonthGraphDisplayInfo(string clientid);
        [OperationContract]bool SetQCMonthGraphDisplayInfo(string clientid, QCMonthGraphDisplayInfo displayInfo);
        [OperationContract]List<QCDetailInstrumentInfo> GetQCSupportIvdInfo(string clientid);
        [OperationContract]QCDetailInstrumentInfo GetLatestQCInstrumentInfo(string clientid, string serialNo, InstrumentQCChannelType qcChannelType);
        [OperationContract]QCDisplayParamsInfo GetQCDisplayParamsInfo(string clientid);
        [OperationContract]QCDisplayParamsInfo GetDefaultQCDisplayParamsInfo(string clientid);
        [OperationContract]bool SetQCDisplayParamsInfo(string clientid, QCDisplayParamsInfo info);

        /// <summary>
        /// Unlike most operations here, the batch, QC type and parameter list are passed in rather
        /// than taken from earlier SetCurrent calls.
        /// </summary>
        [OperationContract]QCBatchModelBase GetMultiQCModelOnlyReadToQueryControlStatus(string clientid, string batchIdentifer, QCType qcType, List<string> qcParams);
    }
}
