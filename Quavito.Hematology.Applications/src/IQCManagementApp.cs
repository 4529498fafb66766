/*
 * Declares the server-side contract for quality-control work on hematology instruments: LJ and XB
 * control sets, batch and set summaries, single, multi and monthly graph models, point selection
 * and removal, limits, and file import and export. Several getters take no arguments, so what they
 * return rests on state held by the implementation, which the SetCurrent and Set...Condition
 * members receive. The graph models come in groups of Get, Poll and Set members, where Poll takes
 * a version string. IQCManagementDispatcher repeats each member for remote callers with a leading
 * clientid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    public interface IQCManagementApp
    {   
        List<InstrumentQCControlStautsSummary>    GetInstumentQCOutOfControlStatus();
        string GetQcSetToken(string instrumentSerialNo);
        List<QCBatchSummary> QueryLJBatchSummaries();
        List<QCSetSummary> QueryLJSetSummaries();
        List<SyncQCSetSummary> QuerySyncLJSetSummaries();

        /// <summary>
        /// Answers only yes or no, so a caller learns nothing about why a sample id was rejected,
        /// unlike SyncSingleLJSetToInstrument and UpdateLJSet, which return a ReasonResult.
        /// </summary>
        bool ValidateSampleId(string sampleId, int batchNo, QCMaterialLevel level);
        /// <summary>
        /// The batch named by excludeBatchIdentifier is left out of the comparison, so a batch can
        /// be checked without matching its own sample id.
        /// </summary>
        bool IVDDiffQCChannelHasSameSampleId(string sampleId, InstrumentQCChannelType checkQCChannelType, string excludeBatchIdentifier);
        ReasonResult SyncSingleLJSetToInstrument(SyncQCSetSummary summary);
        ReasonResult UpdateLJSet(QCLJSetModel model);
        QCChannelInfo GetMonthChannelInfo(string batchId, CountChannelType channelType, string paraName);
        /// <summary>
        /// GetCurrentBatchNo, GetCurrentLJSetModel and GetLJMultiQCModel take no instrument, type
        /// or batch argument, so a caller that needs them to reflect a choice makes the matching
        /// SetCurrent call first.
        /// </summary>
        bool SetCurrentIVD(string serialNo, InstrumentQCChannelType qcChannelType, InstrumentType instrumentType);
        bool SetCurrentQCType(QCType type);
        bool SetCurrentBatchNo(int batchNo);
        int GetCurrentBatchNo();
        QCLJSetModel GetCurrentLJSetModel();

        /// <summary>
        /// The result maps each count channel to a list of parameter names, and analyseModes is an
        /// array, so several modes are asked for in one call.
        /// </summary>
        Dictionary<CountChannelType, List<string>> GetQCDisplayParams(InstrumentQCChannelType instrumentQCChannelType, string[] analyseModes);
        List<CountChannelType> GetCRPSerialQCCountChannel();

        Dictionary<QCLostRuleType, bool> GetQcLostControl();
        bool SetQCLostControl(Dictionary<QCLostRuleType, bool> rule);
        bool Is75CRPSeries();

        /// <summary>
        /// The single-graph model is built from a point selection condition. The
        /// SetLJSingleGraphModel members change it one count channel at a time, and
        /// PollLJSingleGraphQCModel takes the version string the caller last held.
        /// </summary>
        LJQCBatchModel GetLJSingleGraphModel(QCPointSelectCondition selectCondition);
        bool PollLJSingleGraphQCModel(string oldVer);
        bool SetLJSingleGraphModelPointSelectCondition(QCPointSelectCondition condition);
        bool SetLJMultiQCNewBottle(string[] id, bool newBottle);

        /// <summary>
        /// Points are passed as a dictionary from count channel to point identifiers, which is the
        /// same shape RemoveQCPoints takes.
        /// </summary>
        bool SetLJPointsForQC(Dictionary<CountChannelType, List<string>> points);
        LJQCBatchModel GetLJMultiQCModel();
        bool PollLJMultiQCModel(string oldVer);
        int MaxLJFileNO();
        int MaxLJPonits();

        bool SetLJSingleGraphModelParamMeanSd(QCParamVariableRange range, CountChannelType channelType);
        bool SetLJSingleGraphModelParamConclusion(QCParamOutOfControlConclusion conclusion, CountChannelType channelType);
        bool SetLJSingleGraphModelNewBottlePoint(string[] id, bool open, CountChannelType channelType);

        DateTime SelectFirstAyalyzeTime(string paraName, CountChannelType channelType);
        DateTime SelectLastAnalyzeTime(string paraName, CountChannelType channelType);

        /// <summary>
        /// Both members take the same QCComputeTargetValueCondition. One returns the variable range
        /// and the other returns the statistics, so a caller can ask for either from one condition.
        /// </summary>
        QCParamVariableRange GetLJParamVariableRange(QCComputeTargetValueCondition conditon);
        QCStatisticCalResult GetLJParamStatisticCalResult(QCComputeTargetValueCondition conditon);

        QCChannelInfo GetLJSingleGraphModelChannelInfo(CountChannelType channelType, QCParamVariableRange range, QCPointSelectCondition condition);

        /// <summary>
        /// SetQCLJMonthlyGraphicModelCondition takes the same three inputs: a select condition,
        /// month display info and a QC channel.
        /// </summary>
        QCLJMonthlyGraphicModel GetQCLJMonthlyGraphicModel(QCPointSelectCondition selectCondition, QCMonthDisplayInfo displayInfo, InstrumentQCChannelType qcChannelType);
        bool PollQCLJMonthlyGraphicModel(string oldVer);
        bool SetQCLJMonthlyGraphicModelCondition(QCPointSelectCondition condition, QCMonthDisplayInfo displayInfo, InstrumentQCChannelType qcChannelType);
        bool SetQCLJMonthlyGraphicModelParamMeanSd(QCMonthlyGraphiclParamRangeInfo info);
        QCChannelInfo GetQCLJMonthlyGraphicModelChannelInfo(QCMonthlyGraphiclParamRangeInfo info);

        bool RemoveAllQCPoints();
        bool RemoveQCPoints(Dictionary<CountChannelType, List<string>> points);

        bool Communicate(CountChannelType channelType, string pointIdenty);

        /// <summary>
        /// The MQI file arrives as raw bytes together with the instrument type and QC channel,
        /// whereas OnLineDownloadMqiFile takes a file number and returns a QCMqiModel.
        /// </summary>
        ReadMqiFileResultInfo ReadMqiFile(byte[] bytes, InstrumentType type, InstrumentQCChannelType instrumentQCChannelType);
        QCLotNoParserResultInfo ParserQCLotNo(string strLotNo);
        List<string> CopySet(QCLJSetModel model, List<QCDetailInstrumentInfo> list);
        /// <summary>
        /// GetPredefineValue takes a QCLimitMagnify but SetPredefineValue does not; the magnify
        /// setting is read and written on its own through GetQCLimitMagnify and SetQCLimitMagnify.
        /// </summary>
        bool SetPredefineValue(Dictionary<CountChannelType, IList<QCParamVariableRange>> predefineValues);
        Dictionary<CountChannelType, IList<QCParamVariableRange>> GetPredefineValue(QCLimitMagnify limitMagnify);
        QCLimitMagnify GetQCLimitMagnify();
        bool SetQCLimitMagnify(QCLimitMagnify limitMagnify);

        /// <summary>
        /// QueryXBDefaultSet and QueryXBSet both return QCXBSetModel, which is the type UpdateXBSet
        /// takes back.
        /// </summary>
        QCXBSetModel QueryXBDefaultSet();
        QCXBSetModel QueryXBSet();
        bool UpdateXBSet(QCXBSetModel model);
        XBQCBatchModel GetXBQCBatchModel();

        QCMqiModel OnLineDownloadMqiFile(string fileNo, InstrumentQCChannelType qcChannelType);
        List<string> GetLJQcAnalyseModes(InstrumentType instrumentType,InstrumentQCChannelType instrumentQCChannelType);
        Dictionary<SampleMode, List<BloodMode>> GetLJQcCountModes(InstrumentType instrumentType,InstrumentQCChannelType instrumentQCChannelType);
        List<QCDetailInstrumentInfo> GetLJQcCompatibleIVDs(InstrumentQCChannelType instrumentQCChannelType, string currentAnalyseMode);
        bool HCPExport(CountChannelType channelType, string[] pointIdentifies, string filename);
        string Export(string identifer, DateTime srcStart, DateTime srcEnd);
        QCMonthGraphDisplayInfo GetQCMonthGraphDisplayInfo();
        bool SetQCMonthGraphDisplayInfo(QCMonthGraphDisplayInfo displayInfo);
        List<QCDetailInstrumentInfo> GetQCSupportIvdInfo();
        QCDetailInstrumentInfo GetLatestQCInstrumentInfo(string serialNo, InstrumentQCChannelType qcChannelType);
        QCDisplayParamsInfo GetQCDisplayParamsInfo();
        QCDisplayParamsInfo GetDefaultQCDisplayParamsInfo();
        bool SetQCDisplayParamsInfo(QCDisplayParamsInfo info);

        /// <summary>
        /// Takes the batch identifier, QC type and parameter list as arguments instead of relying
        /// on what the SetCurrent members selected. It returns the base type QCBatchModelBase.
        /// </summary>
        QCBatchModelBase GetMultiQCModelOnlyReadToQueryControlStatus(string batchIdentifer, QCType qcType, List<string> qcParams);

    }
}
