/*
 * Creates or edits stored LJ QC batches, and tracks which instrument, batch number and QC type the
 * QC screens are showing. It also changes the state of points on the batch for that selection.
 * currentIVDInfo, currentBatchNo and currentQCType hold the selection, and the cached
 * single-graph, multi-QC and monthly models are rebuilt from it. Most point-editing methods follow
 * one pattern: query the batch for currentIVDInfo and currentBatchNo, find the channel, change it,
 * then save it through ApplicationsHelper.UpdateQCBatch. Several methods read currentIVDInfo
 * without a null check, so SetCurrentIVD has to run before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.DiskManagement;

namespace Quavito.Hematology.Applications
{
    internal partial class QCManagementApp : ServiceProviderBase, IQCManagementApp
    {
        /// <summary>
        /// 更新质控单设置
        /// </summary>
        /// <param name="model">质控设置</param>
        /// <returns>是否更新成功</returns>
        public ReasonResult UpdateLJSet(QCLJSetModel model)
        {
            // Every early return below hands this result back as it stands. The finally block logs
            // whenever its Result is false.
            ReasonResult result = ReasonResult.Empty;
            // In exhibit mode the method returns before it contacts the analyzer or the
            // repository.
            if (ServerMode.Instance.IsExhibitMode)
            {
                return result;
            }

            ILJQCBatch batch = null;
            QCBatchRepositoryUpdateParts parts = default(QCBatchRepositoryUpdateParts);
            try
            {
                // The analyzer is looked up only by the serial number in model.QCInstrumentInfo.
                // If none is found the method stops, and nothing is created or edited.
                IAnalyzer ivd = AnalyzerActivateService.Instance.GetAnalyzerByInstrumentSerialNo(model.QCInstrumentInfo.SerialNo);

                if (null == ivd)
                {
                    return result;
                }

                // 如果是更改质控文件的情况
                if (!string.IsNullOrEmpty(model.Identifier))
                {
                    // 取得待修改的质控文件
                    batch = repository.Query(model.Identifier);

                    // A non-empty Identifier that matches no stored batch ends the call. It does
                    // not fall through to creating a new batch.
                    if (null == batch)
                    {
                        return result;
                    }

                    // 将前后限值设置进去
                    batch.Channels.ForEach(delegate(IQCChannel c)
                    {
                        // CorrectRefLimits runs on the loaded batch's channels outside an edit
                        // session, before the checks below. Only channel types that are keys in
                        // model.RefLimits are touched.
                        if (model.RefLimits.ContainsKey(c.Type))
                        {
                            c.CorrectRefLimits(model.RefLimits[c.Type]);
                        }
                    });
                }

                // 用同一个QCMaterial是不允许创建LJ质控物
                result = CheckSameIDAndUsedModel(model, ivd);


                // The result of CheckSameIDAndUsedModel replaces the empty result. Any failure
                // returns here, before the analyzer is updated.
                if (!result.Result)
                {
                    return result;
                }

                // The A1c level uniqueness check runs only after the same-material check has
                // passed, and it overwrites result again.
                result = EnsureA1cQCLevelUnique(model, ivd);
                if (!result.Result)
                {
                    return result;
                }

                // 更新下位机限值
                result = ivd.UpdateLJSet(QCHelper.ToQCLJSetData(FilterToInstrumentRefLimit(model)));
                // The analyzer receives the new limits before any repository write. If it rejects
                // them, no batch is edited or added. If a repository write fails later, the
                // analyzer keeps the limits it was sent.
                if (!result.Result)
                {
                    return result;
                }

                // 如果是已经存在的文件则需要更新文件
                if (null != batch)
                {
                    // A snapshot of the batch is taken before editing, so that
                    // RecordLimitsModifyLog can compare it with the batch after EndEdit.
                    QCLJSetModel oldModel = new QCLJSetModel(batch);
                    // 进入编辑状态
                    batch.BeginEdit();

                    // 编辑信息
                    batch.EditUserIdentifier(model.QCUserIdentifier);

                    batch.EditMaterialInfo(model.QCMaterialInfo);

                    // The channel set is edited with the instrument channel type and the analyze
                    // mode taken from the model. The loops below iterate the channels as they are
                    // after this edit.
                    batch.EditControlChannels(model.Channels, model.QCInstrumentInfo.InstrumentQCChannelType, model.QCCountInfo.AnalyzeMode);

                    // 编辑限值VCML，重置点状态 
                    batch.Channels.ForEach(delegate(IQCChannel c)
                    {
                        // Reference limits are applied a second time, now through EditRefLimits
                        // inside the edit session. Types missing from model.RefLimits keep their
                        // limits.
                        if (model.RefLimits.ContainsKey(c.Type))
                        {
                            batch.EditRefLimits(c, model.RefLimits[c.Type]);
                        }
                    });
                    // 编辑限值Mean±SD  如果参数范围有变更，数据点状态也会变更
                    batch.Channels.ForEach(delegate(IQCChannel c)
                    {
                        if (model.ParamRanges.ContainsKey(c.Type))
                        {
                            // Mean and SD ranges are applied after the reference limits. A channel
                            // type in ParamRanges that has no channel in the batch is skipped.
                            batch.EditMonthlyLimits(c, model.ParamRanges[c.Type]);
                        }
                    });

                    batch.EditCountInfo(model.QCCountInfo);

                    batch.EditQCInstrumentInfo(model.QCInstrumentInfo);

                    // The Useable flag chooses between Use and Unuse, so every save sets the
                    // batch's use state explicitly.
                    if (model.Useable)
                    {
                        batch.Use();
                    }
                    else
                    {
                        batch.Unuse();
                    }
                    // 退出编辑状态
                    batch.EndEdit(model.InputPerson);

                    // The limits log runs after EndEdit, so it compares the edited batch with the
                    // snapshot taken before editing.
                    RecordLimitsModifyLog(batch, oldModel);

                    parts = 0;
                    // 写入数据库
                    result.Result = repository.Update(batch, out parts);

                    // Only Result is overwritten by the repository update. Reason keeps whatever
                    // the earlier checks left in it.
                    return result;
                }

                // 创建LJMultiQCBatch
                batch = LJQCBatchFactory.Instance.Create(
                    model.BatchNo, model.QCInstrumentInfo, model.Channels, model.InputPerson, model.Useable,
                    model.QCUserIdentifier, model.QCMaterialInfo, model.QCCountInfo, model.RefLimits);

                // 由于要支持手工批设置，需要进入编辑状态
                batch.BeginEdit();

                // 编辑限值Mean±SD
                batch.Channels.ForEach(delegate(IQCChannel c)
                {
                    // The new batch already gets its reference limits from the factory. Only the
                    // Mean and SD ranges are applied here, inside the edit session opened just
                    // above.
                    if (model.ParamRanges.ContainsKey(c.Type))
                    {
                        batch.EditMonthlyLimits(c, model.ParamRanges[c.Type]);
                    }
                });

                // EndEdit closes the session with the input person before the batch is added.
                batch.EndEdit(model.InputPerson);

                // For a new batch, success depends only on repository.Add, after the analyzer has
                // already been updated.
                result.Result = repository.Add(batch);
                return result;
            }
            finally
            {
                // Failures are logged with the reason and the model's batch and material
                // identifiers. This reads model.QCMaterialInfo whichever path returned.
                if (!result.Result)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.UpdateLJSet:Finished, Reason is {0}, FileNo is {1}, BatchNo is {2}, QCMaterialLevel is {3}, InputPerson is {4} . ", result.Reason, model.BatchNo, model.QCMaterialInfo.LotNo, model.QCMaterialInfo.Level, model.InputPerson);
                }
                // The modify log is written only on success and when CurrentNo is positive. For
                // example, a successful call with CurrentNo 0 writes no modify log.
                if (result.Result && 0 < model.CurrentNo)
                {
                    RecordModifyLog(model.BatchNo, model.QCMaterialInfo, model.Useable);
                }
            }
        }

        /// <summary>
        /// 当前仪器选择编号（不一定实际存在于数据库中）
        /// </summary>
        /// <param name="serialNo">仪器序列号</param>
        /// <param name="qcChannelType">组合仪器通道类型</param>
        /// <param name="instrumentType">仪器类型</param>
        /// <returns>设置是否成功</returns>
        public bool SetCurrentIVD(string serialNo, InstrumentQCChannelType qcChannelType, InstrumentType instrumentType)
        {
            // The state is reloaded only when the serial number, the channel type or the
            // instrument type differs from the stored info, or when no info is stored. A repeated
            // identical call does nothing and still returns true.
            if (null == currentIVDInfo ||
               serialNo != currentIVDInfo.SerialNo ||
                qcChannelType != currentIVDInfo.InstrumentQCChannelType ||
                instrumentType != currentIVDInfo.InstrumentType)
            {
                // Only the serial number and the channel type are used for the lookup. The
                // instrumentType argument takes part only in the comparison above.
                currentIVDInfo = GetLatestQCInstrumentInfo(serialNo, qcChannelType);

                // The batch number is reset to the latest file number in use for the new
                // instrument before any model is rebuilt.
                currentBatchNo = GetLatestQCUseFileNo(serialNo, qcChannelType);

                UpdateCurLJMultiQCModel();

                // The single-graph model is rebuilt with the All condition, so any earlier point
                // filter is dropped.
                UpdateCurSingleGraphQCModel(QCPointSelectCondition.All);

                // The monthly model is refreshed only if one already exists. It keeps its point
                // condition and display info but takes the new channel type.
                if (null != curLJMonthlyGraphModel)
                {
                    UpdateCurLJMonthlyGraphicModel(
                        curLJMonthlyGraphModel.PointSelectCondition,
                        curLJMonthlyGraphModel.DisplayInfo,
                        qcChannelType);
                }
            }

            return true;
        }
        /// <summary>
        /// 获得当月统计信息
        /// </summary>
        public QCChannelInfo GetMonthChannelInfo(string batchId, CountChannelType channelType, string paraName)
        {
            DateTime now = DateTimeHelper.Now;
            // The default range runs from the first day of the current month at 00:00:00 to its
            // last day at 23:59:59.999. For example, February of a leap year ends on day 29.
            DateTime startTime = new DateTime(now.Year, now.Month, 1, 0, 0, 0);
            DateTime endTime = new DateTime(now.Year, now.Month, DateTime.DaysInMonth(now.Year, now.Month), 23, 59, 59, 999);
            // When a monthly model exists, its display info and point condition replace the
            // current-month defaults.
            QCMonthDisplayInfo displayInfo = null == curLJMonthlyGraphModel ?
               new QCMonthDisplayInfo(QcMonthDisplayType.Month, startTime, endTime) :
               curLJMonthlyGraphModel.DisplayInfo;

            QCPointSelectCondition qcPointSelectCondition = null == curLJMonthlyGraphModel ?
                QCPointSelectCondition.All : curLJMonthlyGraphModel.PointSelectCondition;

            string unit = string.Empty;
            //获得参数单位
            Dictionary<string, string> currentAllParamsUnit = ParamService.Instance.GetCurrentAllParamsUnit();
            // An empty or null unit map, or a parameter missing from it, gives an empty unit
            // string.
            if (currentAllParamsUnit != null && currentAllParamsUnit.Count > 0)
            {
                unit = currentAllParamsUnit.ContainsKey(paraName) ? currentAllParamsUnit[paraName] : string.Empty;
            }

            return LJQCBatchesQuerier.Instance.QueryChannelInfo(batchId, channelType, paraName, unit, displayInfo, qcPointSelectCondition);
        }

        /// <summary>
        /// 当前质控类别
        /// </summary>
        /// <param name="type">质控类别</param>
        /// <returns>质控类别</returns>
        public bool SetCurrentQCType(QCType type)
        {
            // The stored type is passed to InstrumentService by GetQCDisplayParams.
            currentQCType = type;
            return true;
        }

        /// <summary>
        /// 验证LJ文件批序号
        /// </summary>
        /// <param name="batchNo">LJ文件批序号</param>
        /// <returns>是否正确的文件批序号</returns>
        public bool SetCurrentBatchNo(int batchNo)
        {
            int lastBatch = currentBatchNo;
            // The requested number is clamped to the range 0 to MaxLJFileNO. For example, with a
            // maximum of 5, a request for 9 gives 5, and a request for -1 gives 0.
            int maxBatch = MaxLJFileNO();
            if (0 > batchNo)
            {
                currentBatchNo = 0;
            }
            else if (batchNo > maxBatch)
            {
                currentBatchNo = maxBatch;
            }
            else
            {
                currentBatchNo = batchNo;

            }
            // The models are rebuilt only when the clamped value differs from the previous one.
            // The method returns true even when the request was clamped.
            if (currentBatchNo != lastBatch)
            {
                UpdateCurLJMultiQCModel();
                UpdateCurSingleGraphQCModel(QCPointSelectCondition.All);
            }

            return true;
        }

        /// <summary>
        /// 读取批序号
        /// </summary>
        /// <returns>LJ文件批序号</returns>
        public int GetCurrentBatchNo()
        {
            return currentBatchNo;
        }

        /// <summary>
        /// 读取当前文件批质控设置
        /// </summary>
        /// <returns>当前文件批质控设置</returns>
        public QCLJSetModel GetCurrentLJSetModel()
        {
            // currentIVDInfo is read without a null check, so SetCurrentIVD must have set it.
            lock (this)
            {
                ILJQCBatch batch = ApplicationsHelper.QueryQCBatch(
                    QCType.LJ, currentIVDInfo.SerialNo, currentIVDInfo.InstrumentQCChannelType, currentBatchNo) as ILJQCBatch;

                // The current batch number may have no stored batch, and in that case null is
                // returned.
                return null == batch ? null : new QCLJSetModel(batch);
            }
        }

        /// <summary>
        /// 获得当前仪器可用的质控计数通道
        /// </summary>
        /// <returns>可用的质控计数通道</returns>
        public Dictionary<CountChannelType, List<string>> GetQCDisplayParams(InstrumentQCChannelType singleSelectedInstrumentQCChannelType, string[] analyseModes)
        {
            // With no instrument selected, an empty map is returned instead of a query.
            if (null == currentIVDInfo)
            {
                return new Dictionary<CountChannelType, List<string>>();
            }

            // Only a single channel type is accepted. A combined type is logged and gives an empty
            // map.
            if (!QCChannelTypeConvertor.CheckIsInstrumentQCChannelTypeSingle(singleSelectedInstrumentQCChannelType))
            {
                GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.GetQCDisplayParams:fail, singleInstrumentQCChannelType is {0}.", singleSelectedInstrumentQCChannelType);
                return new Dictionary<CountChannelType, List<string>>();
            }

            // The result depends on the current instrument type, the selected channel type, the
            // analysis modes and the QC type stored by SetCurrentQCType.
            return InstrumentService.Instance.GetQcParams(currentIVDInfo.InstrumentType, singleSelectedInstrumentQCChannelType, analyseModes, currentQCType, GetQCDisplayParamsInfo());
        }

        /// <summary>
        /// 获取满足CRP串行支持的质控计数通道
        /// </summary>
        /// <returns>满足CRP串行的计数通道</returns>
        public List<CountChannelType> GetCRPSerialQCCountChannel()
        {
            if (null == currentIVDInfo)
            {
                return new List<CountChannelType>();
            }

            // With an instrument selected, the channels come from InstrumentService for its
            // instrument type.
            return InstrumentService.Instance.GetCRPSerialSupportQCCountChannel(currentIVDInfo.InstrumentType);
        }

        public Dictionary<QCLostRuleType, bool> GetQcLostControl()
        {
            // A new config object is built on each call, and its rule map is returned.
            QCLostRuleConfig lostController = new QCLostRuleConfig();
            return lostController.Lostrules;
        }

        public bool SetQCLostControl(Dictionary<QCLostRuleType, bool> rule)
        {
            // A null map is rejected before any config is written.
            if (rule == null)
            {
                return false;
            }
            return (new QCLostRuleConfig() { Lostrules = rule }).UpdateConfig(false);
        }
        /// <summary>
        /// 是否是7500C上的CRP检测
        /// </summary>
        /// <returns></returns>
        public bool Is75CRPSeries()
        {
            // This reads currentIVDInfo without a null check, so it relies on SetCurrentIVD having
            // run.
            return InstrumentSerials.BC75CrpSerial.HasInstrument(currentIVDInfo.InstrumentType);
        }

        #region LJ单张质控图应用

        /// <summary>
        /// 获得LJ单张质控设置界面的当前模型
        /// </summary>
        /// <param name="pointSelectCondition">质控点选择条件</param>
        /// <returns>当前模型</returns>
        public LJQCBatchModel GetLJSingleGraphModel(QCPointSelectCondition pointSelectCondition)
        {
            // The model is built lazily. pointSelectCondition is used only when no model exists
            // yet. Otherwise the cached model is returned with the condition it already has.
            if (null == curLJSingleGraphModel)
            {
                UpdateCurSingleGraphQCModel(pointSelectCondition);
            }

            return curLJSingleGraphModel;
        }
        /// <summary>
        /// 轮询质控模型数据
        /// </summary>
        /// <param name="oldVer">模型对象客户端旧版本号</param>
        /// <returns>是否发生更新</returns>
        public bool PollLJSingleGraphQCModel(string oldVer)
        {
            if (null == curLJSingleGraphModel)
            {
                // With no model, true is reported so that the client fetches, which builds the
                // model.
                return true;
            }

            // Any difference between the client's version string and the model's version counts as
            // an update.
            return oldVer != curLJSingleGraphModel.Version;
        }
        /// <summary>
        /// 选择当前质控点选择条件
        /// </summary>
        /// <param name="condition">选择条件</param>
        /// <returns>设置是否成功</returns>
        public bool SetLJSingleGraphModelPointSelectCondition(QCPointSelectCondition condition)
        {
            // A condition can be set only after the model exists. The call returns false instead
            // of building it.
            if (null == curLJSingleGraphModel)
            {
                return false;
            }

            // The model is rebuilt with the new condition.
            UpdateCurSingleGraphQCModel(condition);

            return true;
        }

        /// <summary>
        /// 设置当前通道参数Mean,SD
        /// </summary>
        /// <param name="range">参数值范围</param>
        /// <param name="channelType">计数通道</param>
        /// <returns>设置是否成功</returns>
        public bool SetLJSingleGraphModelParamMeanSd(QCParamVariableRange range, CountChannelType channelType)
        {
            if (null == curLJSingleGraphModel)
            {
                return false;
            }
            if (null == currentIVDInfo)
            {
                return false;
            }
            // The batch is reloaded from storage for the current selection, and the cached graph
            // model is not used.
            ILJQCBatch batch = ApplicationsHelper.QueryQCBatch(
                QCType.LJ, currentIVDInfo.SerialNo, currentIVDInfo.InstrumentQCChannelType, currentBatchNo) as ILJQCBatch;

            if (null == batch)
            {
                return false;
            }

            if (null == batch.Channels || 0 >= batch.Channels.Count)
            {
                return false;
            }

            // The first channel whose type matches channelType is taken.
            IQCChannel Channel = batch.Channels.Find(delegate(IQCChannel item)
            {
                return item.Type == channelType;
            });

            QCParamVariableRange NewParamLimit = (QCParamVariableRange)(range.Clone());

            // The cloned range is set as the channel's limit, and the batch is saved. The method
            // returns true after the save call.
            batch.SetParamLimit(Channel, NewParamLimit);
            ApplicationsHelper.UpdateQCBatch(batch);

            return true;
        }

        /// <summary>
        /// 设置图上最近质控物结论
        /// </summary>
        /// <param name="conclusion">结论</param>
        /// <param name="channelType">计数通道类型</param>
        /// <returns>设置是否成功</returns>
        public bool SetLJSingleGraphModelParamConclusion(QCParamOutOfControlConclusion conclusion,
            CountChannelType channelType)
        {
            if (null == curLJSingleGraphModel)
            {
                return false;
            }
            if (null == currentIVDInfo)
            {
                return false;
            }
            ILJQCBatch batch = ApplicationsHelper.QueryQCBatch(
                QCType.LJ, currentIVDInfo.SerialNo, currentIVDInfo.InstrumentQCChannelType, currentBatchNo) as ILJQCBatch;

            if (null == batch)
            {
                return false;
            }

            if (null == batch.Channels || 0 >= batch.Channels.Count)
            {
                return false;
            }

            // The first channel whose type matches channelType receives the conclusion.
            IQCChannel channel = batch.Channels.Find(delegate(IQCChannel item)
            {
                return item.Type == channelType;
            });

            // The conclusion is set on the batch and then saved through the shared helper.
            batch.SetRecentParamOutOfControlConclusion(channel, conclusion);

            ApplicationsHelper.UpdateQCBatch(batch);

            return true;

        }
        /// <summary>
        /// 设置对数据点的新瓶处理
        /// </summary>
        /// <param name="id">数据点标识</param>
        /// <param name="open">是否开启</param>
        /// <param name="channelType">通道类型</param>
        /// <returns>设置是否成功</returns>
        public bool SetLJSingleGraphModelNewBottlePoint(string[] id, bool open, CountChannelType channelType)
        {
            // Unlike SetLJMultiQCNewBottle, an empty id array is not rejected here. It collects no
            // times and passes an empty point list on.
            if (null == id)
            {
                return false;
            }
            if (null == currentIVDInfo)
            {
                return false;
            }

            ILJQCBatch batch = ApplicationsHelper.QueryQCBatch(
                QCType.LJ, currentIVDInfo.SerialNo, currentIVDInfo.InstrumentQCChannelType, currentBatchNo) as ILJQCBatch;

            if (null == batch)
            {
                return false;
            }

            if (null == batch.Channels || 0 >= batch.Channels.Count)
            {
                return false;
            }

            IQCChannel Channel = batch.Channels.Find(delegate(IQCChannel item)
            {
                return item.Type == channelType;
            });
            List<IQCPoint> points = new List<IQCPoint>();

            #region 取出前后包含该时间的引随质控物
            List<DateTime> dateList = new List<DateTime>();
            foreach (string pId in id)
            {
                // An unknown id ends the call with false before any point is changed.
                IQCPoint clickPoint = Channel.FindPoint(pId);
                if (clickPoint == null)
                {
                    return false;
                }
                // The distinct times of the clicked points are collected.
                if (!dateList.Contains(clickPoint.Time))
                {
                    dateList.Add(clickPoint.Time);
                }
            }
            // Points on every channel that share one of those times are gathered. For example, if
            // one point at time T is clicked on channel A and channel B also has a point at T,
            // both points are flagged.
            foreach (IQCChannel c in batch.Channels)
            {
                List<IQCPoint> pointList = c.SelectPoints();
                List<IQCPoint> lstrslt = pointList.FindAll(delegate(IQCPoint p)
                {
                    return dateList.Contains(p.Time);
                });
                if (lstrslt == null || lstrslt.Count <= 0)
                {
                    continue;
                }
                lstrslt.ForEach(p => points.Add(p));
            }
            #endregion
            if (!batch.SetNewBottlePoints(points, open))
            {
                return false;
            }

            // needUpdateLJSingleGraphModel is false only while the save runs. It is set back to
            // true whatever the save returns.
            needUpdateLJSingleGraphModel = false;
            bool res = ApplicationsHelper.UpdateQCBatch(batch);
            needUpdateLJSingleGraphModel = true;
            return res;
        }

        /// <summary>
        /// 设置LJ批对象中所有质控通道的质控点的新瓶处理状态
        /// </summary>
        /// <param name="id">质控点标识</param>
        /// <param name="newBottle">新瓶处理状态</param>
        /// <returns>设置新瓶处理状态是否成功</returns>
        public bool SetLJMultiQCNewBottle(string[] id, bool newBottle)
        {
            if (null == id || 0 >= id.Length)
            {
                return false;
            }
            if (null == currentIVDInfo)
            {
                return false;
            }

            ILJQCBatch batch = ApplicationsHelper.QueryQCBatch(
                QCType.LJ, currentIVDInfo.SerialNo, currentIVDInfo.InstrumentQCChannelType, currentBatchNo) as ILJQCBatch;

            if (null == batch || null == batch.Channels || 0 >= batch.Channels.Count)
            {
                return false;
            }

            List<IQCPoint> points = new List<IQCPoint>();
            // Each id is searched in every channel, and all matches are collected. For example,
            // with ids a and b, where a is found in two channels and b in none, two points are
            // flagged.
            foreach (string bId in id)
            {
                foreach (IQCChannel channel in batch.Channels)
                {
                    IQCPoint point = channel.FindPoint(bId);
                    if (null != point)
                    {
                        points.Add(point);
                    }
                }
            }
            // Unmatched ids are skipped silently. The call fails only when no id matched at all.
            if (0 >= points.Count)
            {
                return false;
            }

            if (!batch.SetNewBottlePoints(points, newBottle))
            {
                return false;
            }

            // The flags are saved only after SetNewBottlePoints has accepted them.
            return ApplicationsHelper.UpdateQCBatch(batch);
        }

        /// <summary>
        /// 设置LJ批对象中指定通道类型对应的质控点为已质控
        /// </summary>
        /// <param name="points">通道类型和对应质控点标识</param>
        /// <returns>设置是否成功</returns>
        public bool SetLJPointsForQC(Dictionary<CountChannelType, List<string>> points)
        {
            if (null == points || 0 >= points.Count)
            {
                return false;
            }
            if (null == currentIVDInfo)
            {
                return false;
            }

            // res collects failures without stopping the loop. A missing channel, a missing point
            // or a refused set makes it false, but the remaining points are still processed.
            bool res = true;
            bool hasChanged = false;
            // updateBatchRes stays false when no point changed, and it is written into the failure
            // log.
            bool updateBatchRes = false;
            ILJQCBatch batch = null;
            try
            {
                batch = ApplicationsHelper.QueryQCBatch(
                                   QCType.LJ,
                                   currentIVDInfo.SerialNo,
                                   currentIVDInfo.InstrumentQCChannelType,
                                   currentBatchNo) as ILJQCBatch;

                if (null == batch || null == batch.Channels || 0 >= batch.Channels.Count)
                {
                    res = false;
                    return res;
                }

                bool isPointSet = false;

                foreach (KeyValuePair<CountChannelType, List<string>> kvp in points)
                {
                    IQCChannel channel = batch.Channels.FirstOrDefault((exC) => kvp.Key == exC.Type);

                    // A channel type with no channel in the batch fails the call, but the other
                    // entries are still handled.
                    res &= !(null == channel);

                    // 找到通道
                    if (null != channel)
                    {
                        if (null != kvp.Value && 0 < kvp.Value.Count)
                        {
                            foreach (string pointId in kvp.Value)
                            {
                                IQCPoint point = channel.FindPoint(pointId);

                                res &= !(null == point);

                                if (null != point)
                                {
                                    // SetPointForQCByDate decides whether this point was set. Its
                                    // result feeds both the overall result and the save decision.
                                    isPointSet = batch.SetPointForQCByDate(channel, point);
                                    res &= isPointSet;
                                    hasChanged |= isPointSet;
                                }
                            }
                        }
                    }
                }

                // The batch is saved if at least one point was set, even when other entries
                // failed. In that case it returns false with the successful changes already saved.
                if (hasChanged)
                {
                    updateBatchRes = ApplicationsHelper.UpdateQCBatch(batch);

                    res &= updateBatchRes;
                }

                return res;
            }
            finally
            {
                // On failure, every requested channel type and its point ids are written to the
                // log with the batch and the current selection.
                if (!res)
                {
                    string keys = string.Join(",", points.Select((p) => p.Key));
                    string values = string.Join(",", points.Select((p) => "[" + string.Join(",", p.Value) + "]"));
                    string reason = string.Format("Keys=({0}), Values=({1})", keys, values);

                    GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.SetLJPointsForQC, batch is {0}, currentSerialNo is {1}, qCChannelType is {2}, currentBatchNo is {3}, points is {4}, updateBatchRes is {5}",
                       batch, currentIVDInfo.SerialNo, currentIVDInfo.InstrumentQCChannelType, currentBatchNo, reason, updateBatchRes);
                }
            }
        }
        #endregion LJ单张质控图应用

        #region LJ质控设置数据

        /// <summary>
        /// 获取LJ质控设置数据
        /// </summary>
        /// <returns>LJ质控设置数据</returns>
        public LJQCBatchModel GetLJMultiQCModel()
        {
            // The model is built lazily on first request. Later calls return the cached object
            // until something rebuilds it.
            if (curLJMultiQCModel == null)
            {
                UpdateCurLJMultiQCModel();
            }

            return curLJMultiQCModel;
        }
        #endregion
    }
}
