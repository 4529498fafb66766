/*
 * Exposes quality-control management operations as a WCF service and hands each one to an
 * IQCManagementApp implementation through ClientServiceProvider.Instance.Call. Every public method
 * takes the caller's clientid first and wraps the real work in a lambda over the IQCManagementApp
 * parameter s. It then returns whatever Call returns, adding no logic of its own. The service
 * behavior is PerCall and the class declares no fields, so a fresh instance serves each request
 * and nothing is kept here between requests. Any state that the Set and Get pairs rely on, such as
 * the current batch number or current instrument, must therefore live behind Call. Some methods
 * give Call a third argument of their result type, and the rest pass only the client id and the
 * lambda.
 */
#region

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;
using System.ServiceModel;

#endregion

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 质控管理的服务端。
    /// </summary>
    [ServiceBehavior(Name = "QCManagementDispatcher",
                            Namespace = "http://lab.example/",
                            ConcurrencyMode = ConcurrencyMode.Multiple,
                            InstanceContextMode = InstanceContextMode.PerCall)]
    public class QCManagementDispatcher : IQCManagementDispatcher
    {
        #region IQCManagementDispatcher Members

        /// <summary>
        /// 获取仪器质控失控状态信息
        /// </summary>
        /// <param name="clientid">访问客户端ID</param>
        /// <returns>仪器质控失控状态信息</returns>
        public List<InstrumentQCControlStautsSummary> GetInstumentQCOutOfControlStatus(string clientid)
        {
            // Only the client id and a lambda that captures nothing go to Call here. No third
            // argument is given, so the list returned is exactly what Call produces, including
            // null if that is what comes back; nothing here checks or copies it.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, List<InstrumentQCControlStautsSummary>>(
                clientid, s => s.GetInstumentQCOutOfControlStatus());
        }

        /// <summary>
        /// 得到质控品标识符
        /// </summary>
        /// <param name="clientid">客户端标识符</param>
        /// <param name="instrumentSerialNo">仪器序列号</param>
        /// <returns>质控品标识符</returns>
        public string GetQcSetToken(string clientid, string instrumentSerialNo)
        {
            // Passes string.Empty as Call's third argument, a preset value of the string result
            // type. The lambda captures instrumentSerialNo, and since the parameter is never
            // reassigned, GetQcSetToken sees the value the caller sent whenever Call invokes the
            // lambda.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, string>(
                    clientid, s => s.GetQcSetToken(instrumentSerialNo), string.Empty);
        }

        /// <summary>
        /// 查询LJQCBatch概要
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>所有LJQCBatch概要</returns>
        public List<QCBatchSummary> QueryLJBatchSummaries(string clientid)
        {
            // Takes no filter beyond the client id, so which batch summaries appear is decided
            // entirely on the application side. The list is forwarded without a null check or a
            // copy.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, List<QCBatchSummary>>(
                    clientid, s => s.QueryLJBatchSummaries());
        }


        /// <summary>
        /// 获取LJ多质控品概要
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>返回LJ多质控品概要</returns>
        public List<QCSetSummary> QueryLJSetSummaries(string clientid)
        {
            // Same shape as QueryLJBatchSummaries but asks for set summaries. The two lists come
            // from separate requests, so nothing in this class keeps them consistent with each
            // other.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, List<QCSetSummary>>(
                clientid, s => s.QueryLJSetSummaries());
        }

        /// <summary>
        /// Each SyncQCSetSummary in the returned list has the type that SyncSingleLJSetToInstrument
        /// accepts, one summary per call.
        /// </summary>
        public List<SyncQCSetSummary> QuerySyncLJSetSummaries(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IQCManagementApp, List<SyncQCSetSummary>>(
                    clientid, s => s.QuerySyncLJSetSummaries());
        }

        /// <summary>
        /// Takes a single summary, so pushing several sets to instruments costs one service round
        /// trip per summary.
        /// </summary>
        public ReasonResult SyncSingleLJSetToInstrument(string clientid, SyncQCSetSummary summary)
        {
            // ReasonResult.Empty is the third argument here, as it is in UpdateLJSet. The two
            // methods that return ReasonResult therefore share the same preset value.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, ReasonResult>(
                clientid, s => s.SyncSingleLJSetToInstrument(summary), ReasonResult.Empty);
        }

        /// <summary>
        /// 检查质控样本ID是否可用
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="sampleId">质控样本ID</param>
        /// <param name="batchNo">批号</param>
        /// <param name="level">水平</param>
        /// <returns>质控样本ID是否可用</returns>
        public bool ValidateSampleId(string clientid, string sampleId, int batchNo, QCMaterialLevel level)
        {
            // sampleId, batchNo and level are all captured by the lambda. The preset third
            // argument is false, so a false result may come from that preset rather than from
            // ValidateSampleId, depending on how Call uses it.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                    clientid, s => s.ValidateSampleId(sampleId, batchNo, level), false);
        }

        /// <summary>
        /// 上传在某一大致设备类型上与其他质控组件相比不同的质控组件中是否存在相同的质控样本ID
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="sampleId">质控样本ID</param>
        /// <param name="qcChannelType">大致设备类型</param>
        /// <param name="excludeBatchIdentifier">要排除的质控组件的批次唯一标识</param>
        /// <returns>上传在某一大致设备类型上与其他质控组件相比不同的质控组件中是否存在相同的质控样本ID</returns>
        public bool IVDDiffQCChannelHasSameSampleId(string clientid, string sampleId, InstrumentQCChannelType qcChannelType, string excludeBatchIdentifier)
        {
            // excludeBatchIdentifier is forwarded as given, so excluding one batch from the
            // comparison happens entirely in the application layer. false is the preset third
            // argument, matching ValidateSampleId.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                    clientid, s => s.IVDDiffQCChannelHasSameSampleId(sampleId, qcChannelType, excludeBatchIdentifier), false);
        }

        /// <summary>
        /// 更新LJSet信息
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="model">LJSet模型</param>
        /// <returns>如果更新成功则返回true</returns>
        public ReasonResult UpdateLJSet(string clientid, QCLJSetModel model)
        {
            // The Call result is held in a local and then returned unchanged, so this behaves the
            // same as returning Call directly. ReasonResult.Empty is the preset third argument.
            ReasonResult reasonResult = ClientServiceProvider.Instance.Call<IQCManagementApp, ReasonResult>(
                clientid, s => s.UpdateLJSet(model), ReasonResult.Empty);

            return reasonResult;
        }

        /// <summary>
        /// 获取月度通道信息
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="batchId">质控批次唯一标识符</param>
        /// <param name="channelType">统计分析通道类型</param>
        /// <param name="paraName">项目名称</param>
        /// <returns>月度通道信息</returns>
        public QCChannelInfo GetMonthChannelInfo(string clientid, string batchId, CountChannelType channelType, string paraName)
        {
            // batchId, channelType and paraName together pick one channel's monthly info. All
            // three are captured unchanged, and no preset value is passed.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, QCChannelInfo>(
                clientid, s => s.GetMonthChannelInfo(batchId, channelType, paraName));
        }

        /// <summary>
        /// 设置当前IVD
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="serialNo">仪器序列号</param>
        /// <param name="qcChannelType">仪器QC通道类型</param>
        /// <param name="instrumentType">仪器类型</param>
        /// <returns>如果设置成功则返回true</returns>
        public bool SetCurrentIVD(string clientid, string serialNo, InstrumentQCChannelType qcChannelType, InstrumentType instrumentType)
        {
            // The choice of instrument is not stored in this class. For example, a client that
            // calls SetCurrentIVD and then GetLJQCSetModel is served by two separate dispatcher
            // instances, so the second request sees the first's choice only through state held
            // behind Call.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                clientid, s => s.SetCurrentIVD(serialNo, qcChannelType, instrumentType));
        }

        /// <summary>
        /// 设置当前质控类型
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="type">质控类型</param>
        /// <returns>如果设置成功则返回true</returns>
        public bool SetCurrentQCType(string clientid, QCType type)
        {
            // As with SetCurrentIVD, the chosen QC type is not kept here. It travels only to
            // SetCurrentQCType on the application side.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                clientid, s => s.SetCurrentQCType(type));
        }

        /// <summary>
        /// 设置当前的批号
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="batchNo">批号</param>
        /// <returns>如果设置成功则返回true</returns>
        public bool SetCurrentBatchNo(string clientid, int batchNo)
        {
            // No range check is done on batchNo here, so zero or negative numbers are forwarded
            // exactly as they arrive.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                clientid, s => s.SetCurrentBatchNo(batchNo));
        }

        /// <summary>
        /// 获取当前的批号
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>当前的批号</returns>
        public int GetCurrentBatchNo(string clientid)
        {
            // No preset third argument is passed for this int result. MaxLJFileNO and MaxLJPonits,
            // by contrast, pass 100 and 372.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, int>(
                clientid, s => s.GetCurrentBatchNo());
        }


        /// <summary>
        /// 获取QC图上显示的参数
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="instrumentQCChannelType">质控通道类型</param>
        /// <param name="analyseModes">分析模式</param>
        /// <returns>QC图上显示的参数</returns>
        public Dictionary<CountChannelType, List<string>> GetQCDisplayParams(string clientid, InstrumentQCChannelType instrumentQCChannelType, params string[] analyseModes)
        {
            // analyseModes is a params array, so a local caller that lists no modes sends an empty
            // array, not null. The array object is captured by the lambda without copying. The
            // result maps each count channel to a list of parameter names.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, Dictionary<CountChannelType, List<string>>>(
                clientid, s => s.GetQCDisplayParams(instrumentQCChannelType, analyseModes));
        }

        /// <summary>
        /// 获取质控界面上CRP系列质控图上显示的状态
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>质控界面上CRP系列质控图上显示的状态</returns>
        public List<CountChannelType> GetCRPSerialQCCountChannel(string clientid)
        {
            // The count-channel list is returned as Call produces it. No preset value is supplied
            // for this result.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, List<CountChannelType>>(
                clientid, s => s.GetCRPSerialQCCountChannel());
        }

        /// <summary>
        /// 获取失控规则模型
        /// </summary>
        /// <returns>失控规则模型</returns>
        /// <param name="clientid">客户端ID</param>
        public Dictionary<QCLostRuleType, bool> GetQcLostControl(string clientid)
        {
            // Returns a dictionary from each lost-control rule type to a flag. SetQCLostControl
            // accepts the same dictionary shape, so a client can read it, change flags and send it
            // back.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, Dictionary<QCLostRuleType, bool>>(
                 clientid, s => s.GetQcLostControl());
        }

        /// <summary>
        /// 设置失控规则模型
        /// </summary>
        /// <param name="clientid"> 客户端标识符 </param>
        /// <param name="rule"> 失控规则</param>
        /// <returns> 设置是否成功 </returns>
        public bool SetQCLostControl(string clientid, Dictionary<QCLostRuleType, bool> rule)
        {
            // false is the preset third argument. A false return may therefore be that preset
            // rather than an answer from SetQCLostControl, depending on Call.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                clientid, s => s.SetQCLostControl(rule), false);
        }

        /// <summary>
        /// 检查当前启动模式是否是CRP模式
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>当前启动模式是否是CRP模式</returns>
        public bool Is75CRPSeries(string clientid)
        {
            // Takes nothing beyond the client id, so the answer depends only on application-side
            // state for that client. No preset is passed.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                clientid, s => s.Is75CRPSeries());
        }

        /// <summary>
        /// 获取LJ质控图模型
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="selectCondition">质控点选择条件</param>
        /// <returns>LJ质控图模型</returns>
        public LJQCBatchModel GetLJSingleGraphModel(string clientid, QCPointSelectCondition selectCondition)
        {
            // selectCondition decides which QC points go into the returned LJQCBatchModel.
            // SetLJSingleGraphModelPointSelectCondition accepts the same condition type.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, LJQCBatchModel>(
                clientid, s => s.GetLJSingleGraphModel(selectCondition));

        }

        /// <summary>
        /// 设置LJ单个质控图模型质控参数的靶值和SD
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="range">质控参数靶值和SD</param>
        /// <param name="channelType">通道类型</param>
        /// <returns>如果设置成功则返回true</returns>
        public bool SetLJSingleGraphModelParamMeanSd(string clientid, QCParamVariableRange range, CountChannelType channelType)
        {
            // range carries a target value and SD. channelType picks which count channel of the
            // single-graph model receives it.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                clientid, s => s.SetLJSingleGraphModelParamMeanSd(range, channelType));
        }

        /// <summary>
        /// 设置LJ单个质控图模型的质控参数超控结论
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="conclusion">超控结论</param>
        /// <param name="channelType">通道类型</param>
        /// <returns>如果设置成功则返回true</returns>
        public bool SetLJSingleGraphModelParamConclusion(string clientid, QCParamOutOfControlConclusion conclusion,
                                               CountChannelType channelType)
        {
            // Same shape as SetLJSingleGraphModelParamMeanSd, but sends an out-of-control
            // conclusion for one channel instead of a range.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                clientid, s => s.SetLJSingleGraphModelParamConclusion(conclusion, channelType));
        }

        /// <summary>
        /// 设置新瓶点
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="id">点的标识符</param>
        /// <param name="open">是否设置为新瓶点</param>
        /// <param name="channelType">通道类型</param>
        /// <returns>如果设置成功则返回true</returns>
        public bool SetLJSingleGraphModelNewBottlePoint(string clientid, string[] id, bool open, CountChannelType channelType)
        {
            // id is an array, so several points can be flagged in one call. The open flag decides
            // whether they are marked or unmarked as new-bottle points for the given channel. An
            // empty array is forwarded as is.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                clientid, s => s.SetLJSingleGraphModelNewBottlePoint(id, open, channelType));
        }

        /// <summary>
        /// oldVer is forwarded untouched, and comparing it with the model's current version is left
        /// to the application side. Only a bool comes back, not the model itself;
        /// GetLJSingleGraphModel returns the model.
        /// </summary>
        public bool PollLJSingleGraphQCModel(string clientid, string oldVer)
        {
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                clientid, s => s.PollLJSingleGraphQCModel(oldVer));

        }

        /// <summary>
        /// 设置LJ单个质控图模型的质控点选择条件
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="condition">质控点选择条件</param>
        /// <returns>如果设置成功则返回true</returns>
        public bool SetLJSingleGraphModelPointSelectCondition(string clientid,
                                                              QCPointSelectCondition condition)
        {
            // Changes the point selection condition held on the application side. Unlike
            // GetLJSingleGraphModel, it returns only a success flag rather than the model.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                clientid, s => s.SetLJSingleGraphModelPointSelectCondition(condition));
        }

        /// <summary>
        /// 设置LJ多个质控图模型质控点的新瓶设定的值
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="id">多项点的标识符</param>
        /// <param name="newBottle">是否设置为新瓶点</param>
        /// <returns>如果设置成功则返回true</returns>
        public bool SetLJMultiQCNewBottle(string clientid, string[] id, bool newBottle)
        {
            // Multi-QC counterpart of SetLJSingleGraphModelNewBottlePoint. It takes point ids and
            // a flag but no channel type.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                clientid, s => s.SetLJMultiQCNewBottle(id, newBottle));
        }

        /// <summary>
        /// 获取LJQCSetModel
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>LJQCSetModel</returns>
        public QCLJSetModel GetLJQCSetModel(string clientid)
        {
            // The public name GetLJQCSetModel differs from the application method the lambda
            // calls, GetCurrentLJSetModel. Renaming either side means updating this lambda to
            // match.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, QCLJSetModel>(
                clientid, s => s.GetCurrentLJSetModel());
        }

        /// <summary>
        /// 设置LJ质控品对应的点
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="points">质控点</param>
        /// <returns>设置LJ质控品对应的点是否成功</returns>
        public bool SetLJPointsForQC(string clientid, Dictionary<CountChannelType, List<string>> points)
        {
            // points maps each count channel to a list of point ids. RemoveQCPoints takes the same
            // dictionary shape, and here the dictionary is captured and forwarded without copying.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                clientid, s => s.SetLJPointsForQC(points));
        }

        /// <summary>
        /// 获取LJMultiQC模型
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>LJMultiQC模型</returns>
        public LJQCBatchModel GetLJMultiQCModel(string clientid)
        {
            // Returns the same LJQCBatchModel type as GetLJSingleGraphModel, but takes no
            // selection condition.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, LJQCBatchModel>(
                clientid, s => s.GetLJMultiQCModel());
        }

        /// <summary>
        /// Version poll for the multi-QC model. oldVer goes through unchanged, and only a bool is
        /// returned.
        /// </summary>
        public bool PollLJMultiQCModel(string clientid, string oldVer)
        {
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                clientid, s => s.PollLJMultiQCModel(oldVer));
        }

        /// <summary>
        /// 获取Lj质控文件的最大个数
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>Lj质控文件的最大个数</returns>
        public int MaxLJFileNO(string clientid)
        {
            // Passes the int literal 100 as Call's third argument, a preset for this result.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, int>(clientid, s => s.MaxLJFileNO(), 100);
        }

        /// <summary>
        /// 获取Lj质控数据点的最大点数
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>Lj质控数据点的最大点数</returns>
        public int MaxLJPonits(string clientid)
        {
            // Passes the int literal 372 as Call's third argument. As in MaxLJFileNO, the preset
            // is written inline, so changing it means editing this line.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, int>(clientid, s => s.MaxLJPonits(), 372);
        }

        /// <summary>
        /// 查询LJ质控生产的起始分析时间
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="paraName">检测项目名</param>
        /// <param name="channelType">通道类型</param>
        /// <returns>LJ质控生产的起始分析时间</returns>
        public DateTime SelectFirstAyalyzeTime(string clientid, string paraName, CountChannelType channelType)
        {
            // DateTimeHelper.Now is evaluated when the argument list is built, before Call runs.
            // It therefore holds the time of this request whether or not Call ends up using it.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, DateTime>(
                clientid, s => s.SelectFirstAyalyzeTime(paraName, channelType), DateTimeHelper.Now);
        }

        /// <summary>
        /// 查询LJ质控生产的最近的分析时间
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="paraName">检测项目名</param>
        /// <param name="channelType">通道类型</param>
        /// <returns>LJ质控生产的最近的分析时间</returns>
        public DateTime SelectLastAnalyzeTime(string clientid, string paraName, CountChannelType channelType)
        {
            // Uses the same kind of preset as SelectFirstAyalyzeTime. The two presets are read in
            // separate requests, so even when both are used they are close but not equal moments.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, DateTime>(
                clientid, s => s.SelectLastAnalyzeTime(paraName, channelType), DateTimeHelper.Now);
        }

        /// <summary>
        /// 获取LJ质控项目的统计运算结果
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="conditon">质控靶值带范围的计算条件</param>
        /// <returns>LJ质控项目的统计运算结果</returns>
        public QCStatisticCalResult GetLJParamStatisticCalResult(string clientid,
                                                                 QCComputeTargetValueCondition conditon)
        {
            // Takes the same QCComputeTargetValueCondition as GetLJParamVariableRange. One returns
            // statistics and the other a target range, each from its own request.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, QCStatisticCalResult>(
                clientid, s => s.GetLJParamStatisticCalResult(conditon));

        }

        /// <summary>
        /// 获取指定LJ质控参数的靶值范围
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="conditon">质控靶值带范围的计算条件</param>
        /// <returns>质控项目靶值范围</returns>
        public QCParamVariableRange GetLJParamVariableRange(string clientid,
                                                            QCComputeTargetValueCondition conditon)
        {
            // conditon is captured as the caller sent it. The returned range is the type
            // SetLJSingleGraphModelParamMeanSd accepts.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, QCParamVariableRange>(
                clientid, s => s.GetLJParamVariableRange(conditon));
        }

        /// <summary>
        /// 获取单个质控图的相关信息
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="channelType">通道类型</param>
        /// <param name="range">参数范围</param>
        /// <param name="condition">点的选择条件</param>
        /// <returns>单个质控图的相关信息</returns>
        public QCChannelInfo GetLJSingleGraphModelChannelInfo(string clientid, CountChannelType channelType,
                                                              QCParamVariableRange range,
                                                              QCPointSelectCondition condition)
        {
            // channelType, range and condition all come from the caller with each call. The
            // channel info is computed on the application side from those three values.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, QCChannelInfo>(
                clientid, s => s.GetLJSingleGraphModelChannelInfo(channelType, range, condition));
        }

        /// <summary>
        /// 获取 QCLJ月度图模型
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="selectCondition">点选择条件</param>
        /// <param name="displayInfo">质控月度图显示信息</param>
        /// <param name="qcChanelType">质控通道类型</param>
        /// <returns>QCLJ月度图模型</returns>
        public QCLJMonthlyGraphicModel GetQCLJMonthlyGraphicModel(string clientid, QCPointSelectCondition selectCondition, QCMonthDisplayInfo displayInfo, InstrumentQCChannelType qcChanelType)
        {
            // selectCondition, displayInfo and qcChanelType are forwarded in the same order the
            // application method takes them.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, QCLJMonthlyGraphicModel>(
                clientid, s => s.GetQCLJMonthlyGraphicModel(selectCondition, displayInfo, qcChanelType));
        }

        /// <summary>
        /// 按照给定的版本号检查QCLJ模型是否已经被修改
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="oldVer">旧的版本号标识</param>
        /// <returns>如果QCLJ模型都被修改则返回true</returns>
        public bool PollQCLJMonthlyGraphicModel(string clientid, string oldVer)
        {
            // oldVer is passed unchanged. The bool result lets a client learn whether the monthly
            // model changed without fetching it.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                clientid, s => s.PollQCLJMonthlyGraphicModel(oldVer));
        }

        /// <summary>
        /// 设置QCLJ月度图的条件
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="condition">质控选点条件</param>
        /// <param name="displayInfo">质控月度图显示信息</param>
        /// <param name="qcChannelType">质控通道类型</param>
        /// <returns>如果设置成功返回true</returns>
        public bool SetQCLJMonthlyGraphicModelCondition(string clientid, QCPointSelectCondition condition, QCMonthDisplayInfo displayInfo, InstrumentQCChannelType qcChannelType)
        {
            // Takes the same three inputs that GetQCLJMonthlyGraphicModel takes, but returns only
            // a success flag.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                clientid, s => s.SetQCLJMonthlyGraphicModelCondition(condition, displayInfo, qcChannelType));
        }

        /// <summary>
        /// 设置QCLJ月度图模型参数的靶值和SD
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="info">QCLJ月度图参数信息</param>
        /// <returns>如果设置成功则返回true</returns>
        public bool SetQCLJMonthlyGraphicModelParamMeanSd(string clientid,
                                                          QCMonthlyGraphiclParamRangeInfo info)
        {
            // info is a single QCMonthlyGraphiclParamRangeInfo. The same type is also the input of
            // GetQCLJMonthlyGraphicModelChannelInfo.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                clientid, s => s.SetQCLJMonthlyGraphicModelParamMeanSd(info));
        }

        /// <summary>
        /// 获取QC多月度图模型的通道信息
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="info">QCLJ月度图参数信息</param>
        /// <returns>QC多月度图模型的通道信息</returns>
        public QCChannelInfo GetQCLJMonthlyGraphicModelChannelInfo(string clientid, QCMonthlyGraphiclParamRangeInfo info)
        {
            // Returns channel info for the range described by info, with no preset value supplied.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, QCChannelInfo>(
                clientid, s => s.GetQCLJMonthlyGraphicModelChannelInfo(info));
        }

        /// <summary>
        /// 移除所有的质控点
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>如果移除成功则返回true</returns>
        public bool RemoveAllQCPoints(string clientid)
        {
            // Takes no point list, unlike RemoveQCPoints. Which points count as all of them is
            // decided on the application side.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                clientid, s => s.RemoveAllQCPoints());
        }

        /// <summary>
        /// 移除指定的质控点
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="points">指定的质控点</param>
        /// <returns>如果移除成功则返回true</returns>
        public bool RemoveQCPoints(string clientid, Dictionary<CountChannelType, List<string>> points)
        {
            // points uses the same channel-to-id-list shape as SetLJPointsForQC. An empty
            // dictionary is forwarded as is.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                clientid, s => s.RemoveQCPoints(points));
        }

        /// <summary>
        /// 切换当前的质控组件,命令下位机切换质控组件
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="channelType">通道类型</param>
        /// <param name="pointIdenty">质控点的标识符</param>
        /// <returns>如果切换成功返回true</returns>
        public bool Communicate(string clientid, CountChannelType channelType, string pointIdenty)
        {
            // channelType and pointIdenty are captured and sent together. The bool is whatever the
            // application side reports for the switch.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                clientid, s => s.Communicate(channelType, pointIdenty));
        }

        #endregion








        #region IQCManagementDispatcher Members

        /// <summary>
        /// 读取上传质控文件
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="bytes"> 文件压缩内容</param>
        /// <param name="type">仪器类型</param>
        /// <param name="instrumentQCChannelType">质控组件通道类型</param>
        /// <returns>返回文件读取结果</returns>
        public ReadMqiFileResultInfo ReadMqiFile(string clientid, byte[] bytes, InstrumentType type, InstrumentQCChannelType instrumentQCChannelType)
        {
           // bytes holds the compressed file content as received. It is handed on without copying
           // or a length check, so an empty array reaches ReadMqiFile unchanged.
           return ClientServiceProvider.Instance.Call<IQCManagementApp,ReadMqiFileResultInfo>(
                                                          clientid, s => s.ReadMqiFile(bytes, type, instrumentQCChannelType));
        }

        /// <summary>
        /// 判断质控品批号是否合法
        /// </summary>
        /// <param name="clientid">客户端id</param>
        /// <param name="strLotNo">质控品批号</param>
        /// <returns>批号解释结果</returns>
        public QCLotNoParserResultInfo ParserQCLotNo(string clientid, string strLotNo)
        {
            // The lot number string is forwarded unparsed. Parsing and the validity verdict both
            // come back inside QCLotNoParserResultInfo.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, QCLotNoParserResultInfo>(
                                                                  clientid, s => s.ParserQCLotNo(strLotNo));
        }

        /// <summary>
        /// 拷贝质控品
        /// </summary>
        /// <param name="clientid">客户端id</param>
        /// <param name="model">质控品模型</param>
        /// <param name="list">质控品批号</param>
        /// <returns>返回失败列表</returns>
        public List<string> CopySet(string clientid, QCLJSetModel model, List<QCDetailInstrumentInfo> list)
        {
            // Both the set model and the instrument list are captured and forwarded. The returned
            // list of strings comes straight from CopySet, with no preset value.
            return ClientServiceProvider.Instance.Call<IQCManagementApp,List<string>>(
                                                      clientid, s => s.CopySet(model, list));
        }
        #endregion




        #region IQCManagementDispatcher Members

        /// <summary>
        /// 设置预定义质控值
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="predefineValues">预定义质控值</param>
        /// <returns>如果设置成功返回true，否则false</returns>
        public bool SetPredefineValue(string clientid, Dictionary<CountChannelType, IList<QCParamVariableRange>> predefineValues)
        {
            // predefineValues maps each count channel to a list of ranges. GetPredefineValue
            // returns the same dictionary shape.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                                       clientid, s => s.SetPredefineValue(predefineValues));
        }

        /// <summary>
        /// 获取预定义质控值
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="limitMagnify">预定义取值范围</param>
        /// <returns>预定义质控值</returns>
        public Dictionary<CountChannelType, IList<QCParamVariableRange>> GetPredefineValue(string clientid, QCLimitMagnify limitMagnify)
        {
            // limitMagnify has the QCLimitMagnify type that GetQCLimitMagnify returns and
            // SetQCLimitMagnify accepts.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, Dictionary<CountChannelType, IList<QCParamVariableRange>>>(
                                                          clientid, s => s.GetPredefineValue(limitMagnify));
        }

        /// <summary>
        /// 获取QC3sdLimit的值
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <returns>QC3sdLimit的值</returns>
        public QCLimitMagnify GetQCLimitMagnify(string clientid)
        {
            // Passes QCLimitMagnify.ThreeSD as Call's third argument, a preset of the enum result
            // type.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, QCLimitMagnify>(
                                                    clientid, s => s.GetQCLimitMagnify(),QCLimitMagnify.ThreeSD);
        }

        /// <summary>
        ///设置QC3sdLimit的值
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="limitMagnify">Limit的值</param>
        /// <returns>如果设置成功返回true，否则false</returns>
        public bool SetQCLimitMagnify(string clientid, QCLimitMagnify limitMagnify)
        {
            // Forwards the chosen limit with no check here. The bool comes from SetQCLimitMagnify
            // on the application side.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                                                    clientid, s => s.SetQCLimitMagnify(limitMagnify));
        }

        /// <summary>
        /// QueryXBDefaultSet and QueryXBSet return the same QCXBSetModel type through two different
        /// application methods. UpdateXBSet accepts that type back.
        /// </summary>
        public QCXBSetModel QueryXBDefaultSet(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IQCManagementApp, QCXBSetModel>(
                    clientid, s => s.QueryXBDefaultSet());
        }

        public QCXBSetModel QueryXBSet(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IQCManagementApp, QCXBSetModel>(
                    clientid, s => s.QueryXBSet());
        }

        /// <summary>
        /// The model is captured and sent whole. No preset is given for the bool result.
        /// </summary>
        public bool UpdateXBSet(string clientid, QCXBSetModel model)
        {
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                    clientid, s => s.UpdateXBSet(model));
        }

        /// <summary>
        /// Returns the XB batch model with nothing beyond the client id.
        /// </summary>
        public XBQCBatchModel GetXBQCBatchModel(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IQCManagementApp, XBQCBatchModel>(clientid, s =>s.GetXBQCBatchModel());
        }

        /// <summary>
        /// fileNo is a string, passed unchanged with the channel type. The result comes back as a
        /// QCMqiModel, while ReadMqiFile instead takes raw bytes in.
        /// </summary>
        public QCMqiModel OnLineDownloadMqiFile(string clientid, string fileNo,
                                                InstrumentQCChannelType qcChannelType)
        {
            return ClientServiceProvider.Instance.Call<IQCManagementApp, QCMqiModel>(
                clientid, s => s.OnLineDownloadMqiFile(fileNo, qcChannelType));
        }

        /// <summary>
        /// Takes both an instrument type and a QC channel type. The mode strings in the result have
        /// the same type as the currentAnalyseMode argument of GetLJQcCompatibleIVDs.
        /// </summary>
        public List<String> GetLJQcAnalyseModes(string clientid, InstrumentType instrumentType,
                                                InstrumentQCChannelType instrumentQCChannelType)
        {
            return ClientServiceProvider.Instance.Call<IQCManagementApp, List<String>>(
                clientid, s => s.GetLJQcAnalyseModes(instrumentType, instrumentQCChannelType));
        }

        /// <summary>
        /// The result maps each SampleMode to a list of BloodMode values for the given instrument
        /// and channel type.
        /// </summary>
        public Dictionary<SampleMode, List<BloodMode>> GetLJQcCountModes(string clientid, InstrumentType instrumentType,
                                                                         InstrumentQCChannelType instrumentQCChannelType)
        {
            return ClientServiceProvider.Instance.Call<IQCManagementApp, Dictionary<SampleMode, List<BloodMode>>>(
                clientid, s => s.GetLJQcCountModes(instrumentType, instrumentQCChannelType));
        }

        /// <summary>
        /// Takes the channel type plus one analyse mode string rather than an instrument type. It
        /// returns instrument info records of the type GetQCSupportIvdInfo also returns.
        /// </summary>
        public List<QCDetailInstrumentInfo> GetLJQcCompatibleIVDs(string clientid,
                                                                  InstrumentQCChannelType instrumentQCChannelType,
                                                                  string currentAnalyseMode)
        {
            return ClientServiceProvider.Instance.Call<IQCManagementApp,List<QCDetailInstrumentInfo>>(
                clientid, s => s.GetLJQcCompatibleIVDs(instrumentQCChannelType, currentAnalyseMode));
        }

        /// <summary>
        /// 导出HCP文件
        /// </summary>
        /// <param name="clientid">客户端Id</param>
        /// <param name="channelType">统计分析通道类型</param>
        /// <param name="pointIdentifies">质控点唯一标识符列表</param>
        /// <param name="filename">导出HCP的文件名</param>
        /// <returns>成功导出则返回true</returns>
        public bool HCPExport(string clientid, CountChannelType channelType, string[] pointIdentifies, string filename)
        {
            // pointIdentifies lists the points to export for one channel. filename is forwarded as
            // given, with no path or extension handling in this class.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(
                clientid, s => s.HCPExport(channelType, pointIdentifies, filename));
        }

        /// <summary>
        /// 导出数据，外部不关心文件名，无需带扩展名，返回导出后的文件名
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="identifer">质控组件标识符</param>
        /// <param name="srcStart">质控组件起始质控点</param>
        /// <param name="srcEnd">质控组件起始质控点结束</param>
        /// <returns>返回导出后的文件名</returns>
        public string Export(string clientid, string identifer, DateTime srcStart, DateTime srcEnd)
        {
            // identifer, srcStart and srcEnd are captured unchanged, with no check here that
            // srcStart precedes srcEnd. The exported file name is the string result, and no preset
            // is given for it.
            return ClientServiceProvider.Instance.Call<IQCManagementApp, string>(
                clientid, s => s.Export(identifer, srcStart, srcEnd));
        }

        #endregion

        #region IQCManagementDispatcher Members

        /// <summary>
        /// Reads the month-graph display info with nothing beyond the client id.
        /// SetQCMonthGraphDisplayInfo accepts the same type.
        /// </summary>
        public QCMonthGraphDisplayInfo GetQCMonthGraphDisplayInfo(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IQCManagementApp, QCMonthGraphDisplayInfo>(
                                                      clientid, s=>s.GetQCMonthGraphDisplayInfo());
        }

        /// <summary>
        /// The display info is sent whole. The bool comes from the application side.
        /// </summary>
        public bool SetQCMonthGraphDisplayInfo(string clientid, QCMonthGraphDisplayInfo displayInfo)
        {
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(clientid, s=>s.SetQCMonthGraphDisplayInfo(displayInfo));
        }


        /// <summary>
        /// Returns every supported instrument the application side lists, as QCDetailInstrumentInfo
        /// records.
        /// </summary>
        public List<QCDetailInstrumentInfo> GetQCSupportIvdInfo(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IQCManagementApp, List<QCDetailInstrumentInfo>>(
                clientid, s => s.GetQCSupportIvdInfo());
        }

        /// <summary>
        /// serialNo and qcChannelType together pick which instrument's latest QC info is returned.
        /// </summary>
        public QCDetailInstrumentInfo GetLatestQCInstrumentInfo(string clientid, string serialNo,
                                                                InstrumentQCChannelType qcChannelType)
        {
            return ClientServiceProvider.Instance.Call<IQCManagementApp, QCDetailInstrumentInfo>(
                clientid, s => s.GetLatestQCInstrumentInfo(serialNo, qcChannelType));
        }

        /// <summary>
        /// GetQCDisplayParamsInfo and GetDefaultQCDisplayParamsInfo return the same type from
        /// separate application methods. SetQCDisplayParamsInfo accepts that type back.
        /// </summary>
        public QCDisplayParamsInfo GetQCDisplayParamsInfo(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IQCManagementApp, QCDisplayParamsInfo>(clientid, s => s.GetQCDisplayParamsInfo());
        }

        public QCDisplayParamsInfo GetDefaultQCDisplayParamsInfo(string clientid)
        {
            return ClientServiceProvider.Instance.Call<IQCManagementApp,QCDisplayParamsInfo>(clientid,s=>s.GetDefaultQCDisplayParamsInfo());
        }

        /// <summary>
        /// info is forwarded whole with no check here. The bool comes straight from
        /// SetQCDisplayParamsInfo.
        /// </summary>
        public bool SetQCDisplayParamsInfo(string clientid, QCDisplayParamsInfo info)
        {
            return ClientServiceProvider.Instance.Call<IQCManagementApp, bool>(clientid, s => s.SetQCDisplayParamsInfo(info));
        }
        #endregion
        #region IQCManagementDispatcher Members

        /// <summary>
        /// batchIdentifer, qcType and qcParams are captured together and sent in that order. The
        /// result is typed as QCBatchModelBase, so the caller receives the base model type.
        /// </summary>
        public QCBatchModelBase GetMultiQCModelOnlyReadToQueryControlStatus(string clientid, string batchIdentifer,
                                                                            QCType qcType, List<string> qcParams)
        {
            return ClientServiceProvider.Instance.Call<IQCManagementApp,QCBatchModelBase>(
                clientid, s => s.GetMultiQCModelOnlyReadToQueryControlStatus(batchIdentifer, qcType, qcParams));
        }

        #endregion
    }
}
