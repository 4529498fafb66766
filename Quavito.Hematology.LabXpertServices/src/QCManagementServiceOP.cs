/*
 * Wraps the QC management dispatcher operations behind plain methods that take no client id. Each
 * method hands ConnectionInternal.Call four things: the CreateClient factory, a selector naming
 * the operation on a client, the operation's arguments in order, and last a value of the result
 * type. The generic arguments list the client type, then the parameter types, then the result
 * type. The only state kept is the ClientServiceOP given to the constructor, and CreateClient
 * builds a new binding, endpoint and client each time it runs.
 */
namespace Quavito.Hematology.LabXpertServices
{
    using System;
    using System.Collections.Generic;
    using Quavito.Hematology.Applications;
    using Quavito.Hematology.CommonTypes;

    /// <summary>
    /// Proxy for the QC management dispatch service. Every call goes through the owner's
    /// ConnectionInternal, which passes the client id first.
    /// </summary>
    public class QCManagementServiceOP
    {
        /// <summary>
        /// Set once by the constructor and never null afterwards. Its ConnectionInternal property
        /// is read again on every call, so each call uses whatever connection it exposes at that
        /// moment.
        /// </summary>
        private ClientServiceOP clientService;

        /// <summary>
        /// A null owner is rejected here with ArgumentNullException, so later calls never
        /// dereference a null clientService.
        /// </summary>
        public QCManagementServiceOP(ClientServiceOP srcClientService)
        {
            if (srcClientService == null)
            {
                throw new ArgumentNullException("srcClientService");
            }
            this.clientService = srcClientService;
        }

        /// <summary>
        /// Example of the pattern: Call&lt;QCManagementDispatcherClient,
        /// InstrumentQCControlStautsSummary[]&gt; lists no parameter types, so the selector picks a
        /// parameterless operation and the last argument, null, is typed as the array result.
        /// </summary>
        public InstrumentQCControlStautsSummary[] GetInstumentQCOutOfControlStatus()
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, InstrumentQCControlStautsSummary[]>(
                CreateClient, c => c.GetInstumentQCOutOfControlStatus, null);
        }

        /// <summary>
        /// Generic arguments &lt;client, string, string&gt; mean one string parameter, the serial
        /// number, and a string result. The selector c =&gt; c.GetQcSetToken turns the method group
        /// into a delegate bound to whatever client c it receives.
        /// </summary>
        public string GetQcSetToken(string instrumentSerialNo)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, string, string>(
                CreateClient, c => c.GetQcSetToken, instrumentSerialNo, null);
        }

        /// <summary>
        /// Parameterless like the out-of-control query; null stands in the QCBatchSummary[] result
        /// position.
        /// </summary>
        public QCBatchSummary[] QueryLJBatchSummaries()
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCBatchSummary[]>(
                CreateClient, c => c.QueryLJBatchSummaries, null);
        }

        /// <summary>
        /// Same parameterless shape, returning QCSetSummary[] with null as the last value.
        /// </summary>
        public QCSetSummary[] QueryLJSetSummaries()
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCSetSummary[]>(
                CreateClient, c => c.QueryLJSetSummaries, null);
        }

        /// <summary>
        /// Same parameterless shape; SyncQCSetSummary[] items fit SyncSingleLJSetToInstrument,
        /// which takes one SyncQCSetSummary.
        /// </summary>
        public SyncQCSetSummary[] QuerySyncLJSetSummaries()
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, SyncQCSetSummary[]>(
                CreateClient, c => c.QuerySyncLJSetSummaries, null);
        }

        /// <summary>
        /// The three arguments map in order to string, int and QCMaterialLevel in the generic list,
        /// and false fills the bool result position. Because the three types differ, a reordering
        /// fails to compile.
        /// </summary>
        public bool ValidateSampleId(string sampleId, int batchNo, QCMaterialLevel level)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, string, int, QCMaterialLevel, bool>(
                CreateClient, c => c.ValidateSampleId, sampleId, batchNo, level, false);
        }

        /// <summary>
        /// sampleId, qcChannelType and excludeBatchIdentifier must keep the order string,
        /// InstrumentQCChannelType, string. Swapping the two strings would still compile and send
        /// each value to the other's parameter.
        /// </summary>
        public bool IVDDiffQCChannelHasSameSampleId(string sampleId, InstrumentQCChannelType qcChannelType, string excludeBatchIdentifier)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, string, InstrumentQCChannelType, string, bool>(
                CreateClient, c => c.IVDDiffQCChannelHasSameSampleId, sampleId, qcChannelType, excludeBatchIdentifier, false);
        }

        /// <summary>
        /// default(ReasonResult) is null if ReasonResult is a class and a zeroed value if it is a
        /// struct, so the call stays valid either way.
        /// </summary>
        public ReasonResult SyncSingleLJSetToInstrument(SyncQCSetSummary summary)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, SyncQCSetSummary, ReasonResult>(
                CreateClient, c => c.SyncSingleLJSetToInstrument, summary, default(ReasonResult));
        }

        /// <summary>
        /// Same shape as SyncSingleLJSetToInstrument: one model in, ReasonResult out, with
        /// default(ReasonResult) as the last value.
        /// </summary>
        public ReasonResult UpdateLJSet(QCLJSetModel model)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCLJSetModel, ReasonResult>(
                CreateClient, c => c.UpdateLJSet, model, default(ReasonResult));
        }

        /// <summary>
        /// batchId, channelType and paraName go through in that order. batchId and paraName are
        /// both strings, so only their position, not the compiler, keeps them apart.
        /// </summary>
        public QCChannelInfo GetMonthChannelInfo(string batchId, CountChannelType channelType, string paraName)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, string, CountChannelType, string, QCChannelInfo>(
                CreateClient, c => c.GetMonthChannelInfo, batchId, channelType, paraName, null);
        }

        /// <summary>
        /// serialNo, qcChannelType and instrumentType are sent in that order with false as the
        /// bool-typed last value. The three types differ, so a reordering fails to compile.
        /// </summary>
        public bool SetCurrentIVD(string serialNo, InstrumentQCChannelType qcChannelType, InstrumentType instrumentType)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, string, InstrumentQCChannelType, InstrumentType, bool>(
                CreateClient, c => c.SetCurrentIVD, serialNo, qcChannelType, instrumentType, false);
        }

        /// <summary>
        /// A single enum argument, so QCType stands alone between the client type and bool in the
        /// generic list.
        /// </summary>
        public bool SetCurrentQCType(QCType type)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCType, bool>(
                CreateClient, c => c.SetCurrentQCType, type, false);
        }

        /// <summary>
        /// Passes batchNo through as an int with no range check here; any value, including 0 or
        /// negative, reaches the service unchanged.
        /// </summary>
        public bool SetCurrentBatchNo(int batchNo)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, int, bool>(
                CreateClient, c => c.SetCurrentBatchNo, batchNo, false);
        }

        /// <summary>
        /// The result is an int, so the last value passed is 0 rather than null or false.
        /// </summary>
        public int GetCurrentBatchNo()
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, int>(
                CreateClient, c => c.GetCurrentBatchNo, 0);
        }

        /// <summary>
        /// The generic list ends in Dictionary&lt;CountChannelType, string[]&gt;, the operation's
        /// result. The analyseModes array is handed over as given.
        /// </summary>
        public Dictionary<CountChannelType, string[]> GetQCDisplayParams(InstrumentQCChannelType instrumentQCChannelType, string[] analyseModes)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, InstrumentQCChannelType, string[], Dictionary<CountChannelType, string[]>>(
                CreateClient, c => c.GetQCDisplayParams, instrumentQCChannelType, analyseModes, null);
        }

        /// <summary>
        /// Parameterless, returning a CountChannelType array with null as the last value.
        /// </summary>
        public CountChannelType[] GetCRPSerialQCCountChannel()
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, CountChannelType[]>(
                CreateClient, c => c.GetCRPSerialQCCountChannel, null);
        }

        /// <summary>
        /// The result maps each QCLostRuleType to a bool. SetQCLostControl takes the same
        /// dictionary type, so a map read here can be changed and sent back.
        /// </summary>
        public Dictionary<QCLostRuleType, bool> GetQcLostControl()
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, Dictionary<QCLostRuleType, bool>>(
                CreateClient, c => c.GetQcLostControl, null);
        }

        /// <summary>
        /// Takes the same Dictionary&lt;QCLostRuleType, bool&gt; type that GetQcLostControl
        /// returns, with false as the last value.
        /// </summary>
        public bool SetQCLostControl(Dictionary<QCLostRuleType, bool> rule)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, Dictionary<QCLostRuleType, bool>, bool>(
                CreateClient, c => c.SetQCLostControl, rule, false);
        }

        /// <summary>
        /// The two parameters, a QCLJSetModel and a QCDetailInstrumentInfo array, are passed in
        /// that order, and the string[] result comes back unchanged.
        /// </summary>
        public string[] CopySet(QCLJSetModel model, QCDetailInstrumentInfo[] list)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCLJSetModel, QCDetailInstrumentInfo[], string[]>(
                CreateClient, c => c.CopySet, model, list, null);
        }

        /// <summary>
        /// A parameterless bool query with false as the last value.
        /// </summary>
        public bool Is75CRPSeries()
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, bool>(
                CreateClient, c => c.Is75CRPSeries, false);
        }

        /// <summary>
        /// Sends the point-selection condition and returns an LJQCBatchModel. GetLJMultiQCModel
        /// returns the same type without taking any argument.
        /// </summary>
        public LJQCBatchModel GetLJSingleGraphModel(QCPointSelectCondition selectCondition)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCPointSelectCondition, LJQCBatchModel>(
                CreateClient, c => c.GetLJSingleGraphModel, selectCondition, null);
        }

        /// <summary>
        /// range comes before channelType. The types differ, so the generic list
        /// QCParamVariableRange, CountChannelType, bool enforces this order.
        /// </summary>
        public bool SetLJSingleGraphModelParamMeanSd(QCParamVariableRange range, CountChannelType channelType)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCParamVariableRange, CountChannelType, bool>(
                CreateClient, c => c.SetLJSingleGraphModelParamMeanSd, range, channelType, false);
        }

        /// <summary>
        /// Same shape as the mean/SD setter, with a QCParamOutOfControlConclusion in place of the
        /// range.
        /// </summary>
        public bool SetLJSingleGraphModelParamConclusion(QCParamOutOfControlConclusion conclusion, CountChannelType channelType)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCParamOutOfControlConclusion, CountChannelType, bool>(
                CreateClient, c => c.SetLJSingleGraphModelParamConclusion, conclusion, channelType, false);
        }

        /// <summary>
        /// The generic list reads string[], bool, CountChannelType, bool. The first bool is the
        /// open flag and the final bool is the result type.
        /// </summary>
        public bool SetLJSingleGraphModelNewBottlePoint(string[] id, bool open, CountChannelType channelType)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, string[], bool, CountChannelType, bool>(
                CreateClient, c => c.SetLJSingleGraphModelNewBottlePoint, id, open, channelType, false);
        }

        /// <summary>
        /// In the generic list string[], bool, bool, the first bool is newBottle and the second is
        /// the result type.
        /// </summary>
        public bool SetLJMultiQCNewBottle(string[] id, bool newBottle)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, string[], bool, bool>(
                CreateClient, c => c.SetLJMultiQCNewBottle, id, newBottle, false);
        }

        /// <summary>
        /// The wrapper's name differs from the operation it selects, GetLJQCSetModel, so searching
        /// the contract for the wrapper name finds nothing.
        /// </summary>
        public QCLJSetModel GetCurrentLJQCSetModel()
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCLJSetModel>(
                CreateClient, c => c.GetLJQCSetModel, null);
        }

        /// <summary>
        /// Takes a map from channel to point ids, the same type RemoveQCPoints and
        /// GetQCDisplayParams use.
        /// </summary>
        public bool SetLJPointsForQC(Dictionary<CountChannelType, string[]> points)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, Dictionary<CountChannelType, string[]>, bool>(
                CreateClient, c => c.SetLJPointsForQC, points, false);
        }

        /// <summary>
        /// Parameterless; returns the LJQCBatchModel that PollLJMultiQCModel's bool refers to by
        /// version.
        /// </summary>
        public LJQCBatchModel GetLJMultiQCModel()
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, LJQCBatchModel>(
                CreateClient, c => c.GetLJMultiQCModel, null);
        }

        /// <summary>
        /// oldVer is the only argument. Only a bool comes back, so the model itself has to be
        /// fetched with GetLJMultiQCModel.
        /// </summary>
        public bool PollLJMultiQCModel(string oldVer)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, string, bool>(
                CreateClient, c => c.PollLJMultiQCModel, oldVer, false);
        }

        /// <summary>
        /// Same polling shape as PollLJMultiQCModel, paired with GetLJSingleGraphModel.
        /// </summary>
        public bool PollLJSingleGraphQCModel(string oldVer)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, string, bool>(
                CreateClient, c => c.PollLJSingleGraphQCModel, oldVer, false);
        }

        /// <summary>
        /// Sends the same QCPointSelectCondition type that GetLJSingleGraphModel takes, with false
        /// as the last value.
        /// </summary>
        public bool SetLJSingleGraphModelPointSelectCondition(QCPointSelectCondition condition)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCPointSelectCondition, bool>(
                CreateClient, c => c.SetLJSingleGraphModelPointSelectCondition, condition, false);
        }

        /// <summary>
        /// The result is an int, with 0 as the last value.
        /// </summary>
        public int MaxLJFileNO()
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, int>(
                CreateClient, c => c.MaxLJFileNO, 0);
        }

        /// <summary>
        /// Same int shape as MaxLJFileNO.
        /// </summary>
        public int MaxLJPonits()
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, int>(
                CreateClient, c => c.MaxLJPonits, 0);
        }

        /// <summary>
        /// Returns a DateTime with DateTime.MinValue as the last value. paraName comes before
        /// channelType, the reverse of the channel-first order used by Communicate and HCPExport.
        /// </summary>
        public DateTime SelectFirstAyalyzeTime(string paraName, CountChannelType channelType)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, string, CountChannelType, DateTime>(
                CreateClient, c => c.SelectFirstAyalyzeTime, paraName, channelType, DateTime.MinValue);
        }

        /// <summary>
        /// Same parameters and order as SelectFirstAyalyzeTime, selecting the last-analyze
        /// operation.
        /// </summary>
        public DateTime SelectLastAnalyzeTime(string paraName, CountChannelType channelType)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, string, CountChannelType, DateTime>(
                CreateClient, c => c.SelectLastAnalyzeTime, paraName, channelType, DateTime.MinValue);
        }

        /// <summary>
        /// Takes a QCComputeTargetValueCondition and returns a QCStatisticCalResult;
        /// GetLJParamVariableRange takes the same condition type.
        /// </summary>
        public QCStatisticCalResult GetLJParamStatisticCalResult(QCComputeTargetValueCondition conditon)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCComputeTargetValueCondition, QCStatisticCalResult>(
                CreateClient, c => c.GetLJParamStatisticCalResult, conditon, null);
        }

        /// <summary>
        /// Same condition type as GetLJParamStatisticCalResult, but returns the
        /// QCParamVariableRange type that SetLJSingleGraphModelParamMeanSd accepts.
        /// </summary>
        public QCParamVariableRange GetLJParamVariableRange(QCComputeTargetValueCondition conditon)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCComputeTargetValueCondition, QCParamVariableRange>(
                CreateClient, c => c.GetLJParamVariableRange, conditon, null);
        }

        /// <summary>
        /// Sends selectCondition, displayInfo and qcChannelType in that order.
        /// SetQCLJMonthlyGraphicModelCondition takes the same three types in the same order.
        /// </summary>
        public QCLJMonthlyGraphicModel GetQCLJMonthlyGraphicModel(QCPointSelectCondition selectCondition, QCMonthDisplayInfo displayInfo, InstrumentQCChannelType qcChannelType)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCPointSelectCondition, QCMonthDisplayInfo, InstrumentQCChannelType, QCLJMonthlyGraphicModel>(
                CreateClient, c => c.GetQCLJMonthlyGraphicModel, selectCondition, displayInfo, qcChannelType, null);
        }

        /// <summary>
        /// oldVer is the only argument; the monthly model itself comes from
        /// GetQCLJMonthlyGraphicModel.
        /// </summary>
        public bool PollQCLJMonthlyGraphicModel(string oldVer)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, string, bool>(
                CreateClient, c => c.PollQCLJMonthlyGraphicModel, oldVer, false);
        }

        /// <summary>
        /// displayInfov is the second argument, matching QCMonthDisplayInfo in the generic list.
        /// </summary>
        public bool SetQCLJMonthlyGraphicModelCondition(QCPointSelectCondition condition, QCMonthDisplayInfo displayInfov, InstrumentQCChannelType qcChannelType)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCPointSelectCondition, QCMonthDisplayInfo, InstrumentQCChannelType, bool>(
                CreateClient, c => c.SetQCLJMonthlyGraphicModelCondition, condition, displayInfov, qcChannelType, false);
        }

        /// <summary>
        /// Takes a QCMonthlyGraphiclParamRangeInfo, the same type
        /// GetQCLJMonthlyGraphicModelChannelInfo takes.
        /// </summary>
        public bool SetQCLJMonthlyGraphicModelParamMeanSd(QCMonthlyGraphiclParamRangeInfo info)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCMonthlyGraphiclParamRangeInfo, bool>(
                CreateClient, c => c.SetQCLJMonthlyGraphicModelParamMeanSd, info, false);
        }

        /// <summary>
        /// Uses the same argument type as the monthly mean/SD setter and returns the QCChannelInfo
        /// type that GetMonthChannelInfo also returns.
        /// </summary>
        public QCChannelInfo GetQCLJMonthlyGraphicModelChannelInfo(QCMonthlyGraphiclParamRangeInfo info)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCMonthlyGraphiclParamRangeInfo, QCChannelInfo>(
                CreateClient, c => c.GetQCLJMonthlyGraphicModelChannelInfo, info, null);
        }

        /// <summary>
        /// Takes no argument naming the points, unlike RemoveQCPoints, which sends an explicit map
        /// of channel to point ids.
        /// </summary>
        public bool RemoveAllQCPoints()
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, bool>(
                CreateClient, c => c.RemoveAllQCPoints, false);
        }

        /// <summary>
        /// The points map has the same Dictionary&lt;CountChannelType, string[]&gt; type that
        /// SetLJPointsForQC takes.
        /// </summary>
        public bool RemoveQCPoints(Dictionary<CountChannelType, string[]> points)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, Dictionary<CountChannelType, string[]>, bool>(
                CreateClient, c => c.RemoveQCPoints, points, false);
        }

        /// <summary>
        /// Passes the channel first, then the point identifier string.
        /// </summary>
        public bool Communicate(CountChannelType channelType, string pointIdenty)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, CountChannelType, string, bool>(
                CreateClient, c => c.Communicate, channelType, pointIdenty, false);
        }

        /// <summary>
        /// The byte array goes through as given, with no copy or size check here. Replies larger
        /// than the MaxReceivedMessageSize set in CreateClient are rejected on receive.
        /// </summary>
        public ReadMqiFileResultInfo ReadMqiFile(byte[] bytes, InstrumentType type, InstrumentQCChannelType instrumentQCChannelType)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, byte[], InstrumentType, InstrumentQCChannelType, ReadMqiFileResultInfo>(
                CreateClient, c => c.ReadMqiFile, bytes, type, instrumentQCChannelType, null);
        }

        /// <summary>
        /// Passes the lot number string as given and returns a QCLotNoParserResultInfo, with null
        /// as the last value.
        /// </summary>
        public QCLotNoParserResultInfo ParserQCLotNo(string strLotNo)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, string, QCLotNoParserResultInfo>(
                CreateClient, c => c.ParserQCLotNo, strLotNo, null);
        }

        /// <summary>
        /// Takes the dictionary type that GetPredefineValue returns.
        /// </summary>
        public bool SetPredefineValue(Dictionary<CountChannelType, QCParamVariableRange[]> predefineValues)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, Dictionary<CountChannelType, QCParamVariableRange[]>, bool>(
                CreateClient, c => c.SetPredefineValue, predefineValues, false);
        }

        /// <summary>
        /// Takes a QCLimitMagnify, such as one from GetQCLimitMagnify, and returns the dictionary
        /// type SetPredefineValue accepts.
        /// </summary>
        public Dictionary<CountChannelType, QCParamVariableRange[]> GetPredefineValue(QCLimitMagnify limitMagnify)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCLimitMagnify, Dictionary<CountChannelType, QCParamVariableRange[]>>(
                CreateClient, c => c.GetPredefineValue, limitMagnify, null);
        }

        /// <summary>
        /// default(QCLimitMagnify) is the last value; if QCLimitMagnify is an enum, that value is
        /// its zero member.
        /// </summary>
        public QCLimitMagnify GetQCLimitMagnify()
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCLimitMagnify>(
                CreateClient, c => c.GetQCLimitMagnify, default(QCLimitMagnify));
        }

        /// <summary>
        /// Takes the same QCLimitMagnify type that GetQCLimitMagnify returns, with false as the
        /// last value.
        /// </summary>
        public bool SetQCLimitMagnify(QCLimitMagnify limitMagnify)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCLimitMagnify, bool>(
                CreateClient, c => c.SetQCLimitMagnify, limitMagnify, false);
        }

        /// <summary>
        /// This read and QueryXBSet both return QCXBSetModel without arguments but select different
        /// operations; UpdateXBSet takes the same type.
        /// </summary>
        public QCXBSetModel QueryXBDefaultSet()
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCXBSetModel>(
                CreateClient, c => c.QueryXBDefaultSet, null);
        }

        /// <summary>
        /// Same shape as QueryXBDefaultSet, selecting QueryXBSet.
        /// </summary>
        public QCXBSetModel QueryXBSet()
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCXBSetModel>(
                CreateClient, c => c.QueryXBSet, null);
        }

        /// <summary>
        /// Sends a QCXBSetModel, the type both XB set queries return, with false as the last value.
        /// </summary>
        public bool UpdateXBSet(QCXBSetModel model)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCXBSetModel, bool>(
                CreateClient, c => c.UpdateXBSet, model, false);
        }

        /// <summary>
        /// Selects GetXBQCBatchModel, not an operation named after the wrapper, and returns
        /// XBQCBatchModel.
        /// </summary>
        public XBQCBatchModel GetXBMultiQCModel()
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, XBQCBatchModel>(
                CreateClient, c => c.GetXBQCBatchModel, null);
        }

        /// <summary>
        /// fileNo is a string and goes through unchanged, followed by the channel type.
        /// </summary>
        public QCMqiModel OnLineDownloadMqiFile(string fileNo, InstrumentQCChannelType qcChannelType)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, string, InstrumentQCChannelType, QCMqiModel>(
                CreateClient, c => c.OnLineDownloadMqiFile, fileNo, qcChannelType, null);
        }

        /// <summary>
        /// instrumentType comes before instrumentQCChannelType, the same order GetLJQcCountModes
        /// uses.
        /// </summary>
        public string[] GetLJQcAnalyseModes(InstrumentType instrumentType, InstrumentQCChannelType instrumentQCChannelType)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, InstrumentType, InstrumentQCChannelType, string[]>(
                CreateClient, c => c.GetLJQcAnalyseModes, instrumentType, instrumentQCChannelType, null);
        }

        /// <summary>
        /// Returns a map from SampleMode to an array of BloodMode values, with null as the last
        /// value.
        /// </summary>
        public Dictionary<SampleMode, BloodMode[]> GetLJQcCountModes(InstrumentType instrumentType, InstrumentQCChannelType instrumentQCChannelType)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, InstrumentType, InstrumentQCChannelType, Dictionary<SampleMode, BloodMode[]>>(
                CreateClient, c => c.GetLJQcCountModes, instrumentType, instrumentQCChannelType, null);
        }

        /// <summary>
        /// Here the channel type comes first and the analyse mode string second.
        /// </summary>
        public QCDetailInstrumentInfo[] GetLJQcCompatibleIVDs(InstrumentQCChannelType instrumentQCChannelType, string currentAnalyseMode)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, InstrumentQCChannelType, string, QCDetailInstrumentInfo[]>(
                CreateClient, c => c.GetLJQcCompatibleIVDs, instrumentQCChannelType, currentAnalyseMode, null);
        }

        /// <summary>
        /// Sends the channel, the point ids and the file name in that order. The file name is
        /// passed as given; nothing here resolves or checks the path.
        /// </summary>
        public bool HCPExport(CountChannelType channelType, string[] pointIdentifies, string filename)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, CountChannelType, string[], string, bool>(
                CreateClient, c => c.HCPExport, channelType, pointIdentifies, filename, false);
        }

        /// <summary>
        /// identifer, srcStart and srcEnd go in that order. srcStart and srcEnd are both DateTime,
        /// so swapping them would still compile.
        /// </summary>
        public string Export(string identifer, DateTime srcStart, DateTime srcEnd)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, string, DateTime, DateTime, string>(
                CreateClient, c => c.Export, identifer, srcStart, srcEnd, null);
        }

        /// <summary>
        /// Parameterless; returns the QCMonthGraphDisplayInfo type that SetQCMonthGraphDisplayInfo
        /// accepts.
        /// </summary>
        public QCMonthGraphDisplayInfo GetQCMonthGraphDisplayInfo()
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCMonthGraphDisplayInfo>(
                CreateClient, c => c.GetQCMonthGraphDisplayInfo, null);
        }

        /// <summary>
        /// Takes the same type that GetQCMonthGraphDisplayInfo returns, with false as the last
        /// value.
        /// </summary>
        public bool SetQCMonthGraphDisplayInfo(QCMonthGraphDisplayInfo displayInfo)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCMonthGraphDisplayInfo, bool>(
                CreateClient, c => c.SetQCMonthGraphDisplayInfo, displayInfo, false);
        }

        /// <summary>
        /// A parameterless read of a QCDetailInstrumentInfo array, the element type CopySet takes
        /// as its list.
        /// </summary>
        public QCDetailInstrumentInfo[] GetQCSupportIvdInfo()
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCDetailInstrumentInfo[]>(
                CreateClient, c => c.GetQCSupportIvdInfo, null);
        }

        /// <summary>
        /// The serial number comes first, then the QC channel type; the result is a single
        /// QCDetailInstrumentInfo or whatever Call returns in its place.
        /// </summary>
        public QCDetailInstrumentInfo GetLatestQCInstrumentInfo(string serialNo, InstrumentQCChannelType qcChannelType)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, string, InstrumentQCChannelType, QCDetailInstrumentInfo>(
                CreateClient, c => c.GetLatestQCInstrumentInfo, serialNo, qcChannelType, null);
        }

        /// <summary>
        /// Parameterless; pairs with SetQCDisplayParamsInfo, which takes the same type.
        /// </summary>
        public QCDisplayParamsInfo GetQCDisplayParamsInfo()
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCDisplayParamsInfo>(
                CreateClient, c => c.GetQCDisplayParamsInfo, null);
        }

        /// <summary>
        /// Takes the QCDisplayParamsInfo type that GetQCDisplayParamsInfo returns.
        /// </summary>
        public bool SetQCDisplayParamsInfo(QCDisplayParamsInfo info)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, QCDisplayParamsInfo, bool>(
                CreateClient, c => c.SetQCDisplayParamsInfo, info, false);
        }

        /// <summary>
        /// Sends batchIdentifer, qcType and qcParams in that order, and returns the base type
        /// QCBatchModelBase rather than a specific LJ or XB model.
        /// </summary>
        public QCBatchModelBase GetMultiQCModelOnlyReadToQueryControlStatus(string batchIdentifer, QCType qcType, string[] qcParams)
        {
            return this.clientService.ConnectionInternal.Call<QCManagementDispatcherClient, string, QCType, string[], QCBatchModelBase>(
                CreateClient, c => c.GetMultiQCModelOnlyReadToQueryControlStatus, batchIdentifer, qcType, qcParams, null);
        }

        /// <summary>
        /// Runs again for each client it is asked for, so a setting changed here applies to every
        /// QC call made after the change.
        /// </summary>
        private static QCManagementDispatcherClient CreateClient()
        {
            // A new BasicHttpBindingExt is made for each client, and its receive limit is set
            // before the binding is given to the client.
            BasicHttpBindingExt binding = new BasicHttpBindingExt();
            // The largest reply accepted is 26214400 bytes, which is 25 × 1024 × 1024.
            binding.MaxReceivedMessageSize = 26214400L;
            // The endpoint comes from ServiceModelHelper.CreateEndPoint. It is given the
            // ServiceClientConfig read through ConfigProvider and an address template with two
            // format placeholders, ending in the QC dispatcher service path.
            QCManagementDispatcherClient client = new QCManagementDispatcherClient(
                binding,
                ServiceModelHelper.CreateEndPoint(
                    Quavito.Hematology.ConfigService.ConfigProvider.ReadConfig<ServiceClientConfig>(),
                    "http://{0}:{1}/LabxpertServices/QCManagementDispatcherService"));
            // Adds the shared DataContractSerializerServiceOptBehavior.Instance to the client. The
            // result is cast back to QCManagementDispatcherClient, which throws
            // InvalidCastException if AddBehavior returns an object of another type.
            return (QCManagementDispatcherClient)ClientBaseExt.AddBehavior<QCManagementDispatcher>(
                client, DataContractSerializerServiceOptBehavior.Instance);
        }
    }
}
