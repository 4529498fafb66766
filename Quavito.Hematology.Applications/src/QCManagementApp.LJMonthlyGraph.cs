/*
 * Implements the quality-control queries and commands of the management app: building batch
 * models, finding analyze times, computing per-parameter statistics and ranges, keeping the cached
 * monthly LJ graph model, deleting points, exporting data and posting a point's result through the
 * active Lis. Most methods find the current batch from shared state (currentIVDInfo,
 * currentBatchNo, currentQCType or GetCurrentQCBatch), pick the channel matching a
 * CountChannelType, then act on its points. The monthly graph model is held in
 * curLJMonthlyGraphModel; callers compare its Version through the Poll methods, and it is rebuilt
 * through UpdateCurLJMonthlyGraphicModel when the channel type or display settings change.
 * Failures mostly return null, false or the current time instead of throwing, and many methods
 * write a trace entry in a finally block when they did not succeed.
 */
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.CommonTypes;
using System.Collections.Generic;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System;
using System.Linq;
using Quavito.Hematology.ConfigService;
using System.Numerics;

namespace Quavito.Hematology.Applications
{
    internal partial class QCManagementApp : ServiceProviderBase, IQCManagementApp
    {
        /// <summary>
        /// Looks up the batch by identifier and builds a model limited to qcParams, passing true as
        /// the builder flag to the LJ or XB builder. Returns null for an empty identifier, a null
        /// or empty parameter list or a missing batch. It also returns null for any QC type other
        /// than LJ and XB, because model keeps its null start value when no case matches.
        /// </summary>
        public QCBatchModelBase GetMultiQCModelOnlyReadToQueryControlStatus(string batchIdentifer, QCType qcType, List<string> qcParams)
        {
            if (string.IsNullOrEmpty(batchIdentifer) || null == qcParams || 0 == qcParams.Count)
            {
                return null;
            }

            QCBatchModelBase model = null;
            IQCBatchBase batch = ApplicationsHelper.QueryQCBatch(qcType, batchIdentifer);

            switch (qcType)
            {
                case QCType.LJ:
                    {
                        // The "as" cast gives null when the queried batch is not an ILJQCBatch,
                        // and the builder then receives that null.
                        model = (null == batch) ? null : CreateLJMultiQCBatchModel(batch as ILJQCBatch, true, qcParams);
                        break;
                    }
                case QCType.XB:
                    {
                        model = (null == batch) ? null : FillXBQCBatchModel(batch as IXBQCBatch, true, qcParams);
                        break;
                    }
            }

            return model;
        }

        public bool PollLJMultiQCModel(string oldVer)
        {
            // Reports true, meaning the caller should reload, when no model exists yet or the
            // caller's version string differs from the current one. Equal versions give false.
            return (null == curLJMultiQCModel) ? true : (oldVer != curLJMultiQCModel.Version);
        }

        public int MaxLJFileNO()
        {
            // Without loaded instrument info there is no channel type to ask about, so the maximum
            // is reported as 0.
            if (null == currentIVDInfo)
            {
                return 0;
            }

            return InstrumentQCChannelTypeHelper.GetLJQcMaxFileNumber(currentIVDInfo.InstrumentQCChannelType);
        }

        public int MaxLJPonits()
        {
            // Fixed value that does not depend on instrument or batch state.
            return 372;
        }

        /// <summary>
        /// Finds the current LJ batch from currentIVDInfo and currentBatchNo, then the channel of
        /// the requested type, and asks that channel for the first analyzed point of paraName. Each
        /// failed step falls back to DateTimeHelper.Now, so the caller always receives a usable
        /// time.
        /// </summary>
        public DateTime SelectFirstAyalyzeTime(string paraName, CountChannelType channelType)
        {
            // Set current time when failing to get the first point
            if (string.IsNullOrEmpty(paraName))
            {
                return DateTimeHelper.Now;
            }

            if (null == currentIVDInfo)
            {
                return DateTimeHelper.Now;
            }

            ILJQCBatch batch = ApplicationsHelper.QueryQCBatch(QCType.LJ, 
                currentIVDInfo.SerialNo, currentIVDInfo.InstrumentQCChannelType, currentBatchNo) as ILJQCBatch;
            if (null == batch || null == batch.Channels || 0 >= batch.Channels.Count)
            {
                return DateTimeHelper.Now;
            }

            // List.Find returns the first channel whose type matches, or null when none does.
            IQCChannel channel = batch.Channels.Find(item => item.Type == channelType);
            if (null == channel)
            {
                return DateTimeHelper.Now;
            }

            IQCPoint point = channel.SelectFirstAyalyzePoint(paraName);
            if (null == point)
            {
                return DateTimeHelper.Now;
            }

            return point.Time;
        }

        /// <summary>
        /// Mirror of SelectFirstAyalyzeTime that asks the channel for the last analyzed point
        /// instead. A missing parameter name, instrument info, batch, channel or point yields
        /// DateTimeHelper.Now.
        /// </summary>
        public DateTime SelectLastAnalyzeTime(string paraName, CountChannelType channelType)
        {
            // Set current time when failing to get the last point
            if (string.IsNullOrEmpty(paraName))
            {
                return DateTimeHelper.Now;
            }

            if (null == currentIVDInfo)
            {
                return DateTimeHelper.Now;
            }

            ILJQCBatch batch = ApplicationsHelper.QueryQCBatch(QCType.LJ,
                currentIVDInfo.SerialNo, currentIVDInfo.InstrumentQCChannelType, currentBatchNo) as ILJQCBatch;
            if (null == batch || null == batch.Channels || 0 >= batch.Channels.Count)
            {
                return DateTimeHelper.Now;
            }

            IQCChannel channel = batch.Channels.Find(item => item.Type == channelType);
            if (null == channel)
            {
                return DateTimeHelper.Now;
            }

            IQCPoint point = channel.SelectLastAnalyzePoint(paraName);
            if (null == point)
            {
                return DateTimeHelper.Now;
            }

            return point.Time;
        }

        /// <summary>
        /// Returns null when the parameter name, instrument info, matching channel or unit table is
        /// missing. Otherwise it returns whatever the statistics service produces. A result without
        /// a Range is still returned, but it counts as a failure for logging.
        /// </summary>
        public QCStatisticCalResult GetLJParamStatisticCalResult(QCComputeTargetValueCondition conditon)
        {
            // These locals are declared outside the try so that the finally block can log how far
            // the lookup got before it stopped.
            string currentSerialNoTemp = string.Empty;
            InstrumentQCChannelType qcChannelType = InstrumentQCChannelType.None;
            int currentBatchNoTemp = 0;
            ILJQCBatch batch = null;
            bool isBatchChannelsNull = false;
            int channelsCount = 0;
            IQCChannel channel = null;
            IVDType ivdtype = IVDType.None;
            Dictionary<string, string> ivdunits = null;
            string paramUnit = string.Empty;
            QCStatisticCalResult result = new QCStatisticCalResult();
            bool isSuccess = false;
            try
            {
                string paramName = conditon.ParaName;
                if (string.IsNullOrEmpty(paramName))
                {
                    return null;
                }

                if (null == currentIVDInfo)
                {
                    return null;
                }
                currentSerialNoTemp = currentIVDInfo.SerialNo;
                qcChannelType = currentIVDInfo.InstrumentQCChannelType;
                currentBatchNoTemp = currentBatchNo;

                batch = ApplicationsHelper.QueryQCBatch(QCType.LJ, currentSerialNoTemp, qcChannelType, currentBatchNoTemp) as ILJQCBatch;

                List<IQCChannel> channels = null == batch ? null : batch.Channels;
                isBatchChannelsNull = null == channels;
                channelsCount = null == channels ? 0 : channels.Count;

                channel = null == channels ? null : channels.Find(item => item.Type == conditon.ChannelType);
                if (null == channel)
                {
                    return null;
                }

                ivdunits = ParamService.Instance.GetCurrentAllParamsUnit();
                if (null == ivdunits || 0 >= ivdunits.Count)
                {
                    return null;
                }

                //选择质控点
                DateTime beginTime = conditon.StartTime.Date;
                // Stretches the end to the last millisecond of the end day: 86,399,999 ms is 24 h
                // minus 1 ms. An end date of day D therefore becomes D 23:59:59.999, and points
                // from the whole final day are included.
                DateTime endTime = conditon.EndTime.Date.AddMilliseconds(86399999);
                // The All condition takes every point in the window. Any other condition selects
                // the points grouped by date for this parameter.
                List<IQCPoint> points = conditon.PointSelectCondition == QCPointSelectCondition.All
                    ? channel.SelectPoints(beginTime, endTime) : channel.SelectPointsGroupByDate(beginTime, endTime, paramName);
                
                // A parameter missing from the unit table gets an empty unit instead of failing.
                paramUnit = ivdunits.ContainsKey(paramName) ? ivdunits[paramName] : string.Empty;
                result = QCStatisticsService.Instance.CalculateVariableStatisticResult(paramName, points, paramUnit);

                // Success means the statistics produced a Range. GetLJParamVariableRange depends
                // on this same Range.
                isSuccess = null != result.Range;
                return result;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.GetLJParamStatisticCalResult:fail, " +
                        "conditon is {0}, currentSerialNoTemp is {1}, qcChannelType is {2}, currentBatchNoTemp is {3}, batch is {4}, " +
                        "isBatchChannelsNull is {5}, channelsCount is {6}, channel is {7}, ivdtype is {8}, ivdunits is {9}, " +
                        "paramUnit is {10}, result is {11}, isSuccess is {12}.",
                        conditon, currentSerialNoTemp, qcChannelType, currentBatchNoTemp, batch, isBatchChannelsNull, channelsCount,
                        channel, ivdtype, ivdunits, paramUnit, result, isSuccess);
                }
            }
        }

        public QCParamVariableRange GetLJParamVariableRange(QCComputeTargetValueCondition conditon)
        {
            QCStatisticCalResult statisticResult = GetLJParamStatisticCalResult(conditon);
            // Null when the statistics could not be computed at all, otherwise the Range, which
            // may itself be null.
            return null == statisticResult ? null : statisticResult.Range;
        }

        /// <summary>
        /// Builds the channel info for one parameter's single graph from the current LJ batch. A
        /// range without a variable range, missing instrument info, a missing batch or a missing
        /// channel all give null.
        /// </summary>
        public QCChannelInfo GetLJSingleGraphModelChannelInfo(CountChannelType channelType, QCParamVariableRange range, QCPointSelectCondition condition)
        {
            if (!range.HasVariableRange)
            {
                return null;
            }

            if (null == currentIVDInfo)
            {
                return null;
            }

            ILJQCBatch batch = ApplicationsHelper.QueryQCBatch(QCType.LJ,
                currentIVDInfo.SerialNo, currentIVDInfo.InstrumentQCChannelType, currentBatchNo) as ILJQCBatch;            
            if (null == batch)
            {
                return null;
            }

            IQCChannel sourceChannel = batch.Channels.FirstOrDefault(item => item.Type == channelType);
            if (null == sourceChannel)
            {
                return null;
            }

            //选择质控点
            //Step 1: Get QC Point information
            List<string> paramNames = new List<string>();
            // Both helpers take collections, so the single parameter is wrapped in a one-item list
            // and a one-entry dictionary keyed by range.Name.
            paramNames.Add(range.Name);

            QCChannelInfo result = new QCChannelInfo();

            Dictionary<string, QCParamVariableRange> rangeT = new Dictionary<string, QCParamVariableRange>();
            rangeT.Add(range.Name, range);

            // Test points and the lost-rule code are both computed against the same source channel
            // and range.
            result.TestPoints = this.CreateLJSingleGraphQCPointsInfo(sourceChannel, paramNames, condition, rangeT);
            result.ParamLostRuleCode = CreateLJSingleGraphQCParamLostRuleCode(sourceChannel, range.Name, range);

            return result;
        }

        public QCLJMonthlyGraphicModel GetQCLJMonthlyGraphicModel(QCPointSelectCondition selectCondition,
            QCMonthDisplayInfo displayInfo, InstrumentQCChannelType qcChannelType)
        {
            // The model is rebuilt here only when it is absent or its channel type differs. A
            // change to selectCondition or displayInfo alone leaves the cached model as it is, and
            // SetQCLJMonthlyGraphicModelCondition handles those changes.
            if (null == curLJMonthlyGraphModel || curLJMonthlyGraphModel.CurQcChannelType != qcChannelType)
            {
                UpdateCurLJMonthlyGraphicModel(selectCondition, displayInfo, qcChannelType);
            }

            return curLJMonthlyGraphModel;
        }

        public bool PollQCLJMonthlyGraphicModel(string oldVer)
        {
            // A missing model is logged and reported as changed, so the caller goes on to request
            // it.
            if (null == curLJMonthlyGraphModel)
            {
                GenericLogger<TraceLogger>.RecordInfo("QcManagementApp.PollQCLJMonthlyGraphicModel Model is null");
                return true;
            }
            if (oldVer != curLJMonthlyGraphModel.Version)
                return true;
            return false; 
        }

        public bool SetQCLJMonthlyGraphicModelCondition(QCPointSelectCondition condition,
            QCMonthDisplayInfo displayInfo, InstrumentQCChannelType qcChannelType)
        {
            // A rebuild is skipped only when begin time, end time, display type, point selection
            // and channel type all match the cached model. A false return tells the caller that
            // nothing changed.
            if (null != curLJMonthlyGraphModel
                && curLJMonthlyGraphModel.DisplayInfo.BeginTime == displayInfo.BeginTime
                && curLJMonthlyGraphModel.DisplayInfo.EndTime == displayInfo.EndTime
                && curLJMonthlyGraphModel.DisplayInfo.DisPlaytype == displayInfo.DisPlaytype
                && curLJMonthlyGraphModel.PointSelectCondition == condition
                && curLJMonthlyGraphModel.CurQcChannelType == qcChannelType)
            {
                return false;
            }
            UpdateCurLJMonthlyGraphicModel(condition, displayInfo, qcChannelType);

            return true;
        }

        public bool SetQCLJMonthlyGraphicModelParamMeanSd(QCMonthlyGraphiclParamRangeInfo info)
        {
            bool setRet = false;
            bool updateRet = false;
            // Cleared first so that every early return leaves the flag false. It is set to true
            // only after a write has been attempted.
            needUpdateLJMonthlyGraphModel = false;

            if (null == curLJMonthlyGraphModel)
            {
                return false;
            }

            if (null == currentIVDInfo)
            {
                return false;
            }

            // Loads the batch by info.FielNo, not currentBatchNo, so the limit can target a file
            // other than the one currently selected.
            ILJQCBatch batch = ApplicationsHelper.QueryQCBatch(QCType.LJ,
                currentIVDInfo.SerialNo, currentIVDInfo.InstrumentQCChannelType, info.FielNo) as ILJQCBatch;

            if (null == batch || null == batch.Channels || 0 >= batch.Channels.Count)
            {
                return false;
            }

            IQCChannel sourceChannel = batch.Channels.Find(item => item.Type == info.ChannelType);
            if (null == sourceChannel)
            {
                return false;
            }
            QCParamVariableRange range = info.Range;
            setRet = batch.SetMonthlyParamLimit(sourceChannel, range);
            // UpdateQCBatch persists the batch even when SetMonthlyParamLimit reported failure.
            // Both results are kept for the log and the return value.
            updateRet = ApplicationsHelper.UpdateQCBatch(batch);

            if (!setRet || !updateRet)
            {
                GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.SetQCLJMonthlyGraphicModelParamMeanSd:fail, setRet is{0},updateRet is {1}",
                    setRet, updateRet);
            }

            //Set current version
            needUpdateLJMonthlyGraphModel = true;

            // Equivalent to setRet && updateRet: true only when both the limit change and the save
            // succeeded.
            return setRet ? updateRet : false;
        }

        public QCChannelInfo GetQCLJMonthlyGraphicModelChannelInfo(QCMonthlyGraphiclParamRangeInfo info)
        {
            // Delegates entirely to the batches querier singleton, without using the current batch
            // state.
            return LJQCBatchesQuerier.Instance.QueryChannelInfo(info);
        }

        public bool RemoveAllQCPoints()
        {
            // Deletion is refused in exhibit mode.
            if(ServerMode.Instance.IsExhibitMode)
            {
                return false;
            }

            IQCBatchBase batch = null;
            bool updateRes = false;
            bool isSuccess = false; 
            List<DateTime> points = new List<DateTime>();
            try
            {
                batch = GetCurrentQCBatch();
                if (null == batch)
                {
                    return false;
                }

                // Point times are gathered before RemoveAllPoints runs, because once the points
                // are removed they can no longer be listed for the delete log.
                foreach (IQCChannel item in batch.Channels)
                {
                    points.AddRange(item.SelectPoints().Select(q => q.Time));
                }

                batch.RemoveAllPoints();
                updateRes = ApplicationsHelper.UpdateQCBatch(batch);

                // The delete log is written after the save attempt, whatever the save returned.
                RecordDeleteLog(batch.MaterialInfo.LotNo, points, batch.CountInfo.AnalyzeMode);

                isSuccess = updateRes;
                return updateRes;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.RemoveAllQCPoints:fail, batch is {0}, currentQCType is {1}, " +
                        "currentIVDInfo is {2}, currentBatchNo is {3}, updateRes is {4}.",
                        batch, currentQCType, currentIVDInfo, currentBatchNo, updateRes);
                }
            }
        }

        /// <summary>
        /// points maps each channel type to point identifiers. QCHelper turns them into
        /// channel-to-point objects, and only points it resolves are deleted. Deletion is refused
        /// in exhibit mode.
        /// </summary>
        public bool RemoveQCPoints(Dictionary<CountChannelType, List<string>> points)
        {
            if (ServerMode.Instance.IsExhibitMode)
            {
                return false;
            }

            bool updateRes = false;
            bool isSuccess = false;
            IQCBatchBase batch = null;
            List<DateTime> pointsList = new List<DateTime>();
            Dictionary<IQCChannel, int> deleteInfo = null;
            Dictionary<IQCChannel, IList<IQCPoint>> channelPoint = null;
            try
            {
                batch = GetCurrentQCBatch();
                if (null == batch)
                {
                    return false;
                }

                channelPoint = QCHelper.GetQChannalPoint(batch, points);
                if (null == channelPoint || 0 >= channelPoint.Count)
                {
                    return false;
                }

                foreach (IList<IQCPoint> ps in channelPoint.Values)
                {
                    // Times are copied before RemovePoints so that the delete log can still list
                    // them afterwards.
                    pointsList.AddRange(ps.Select(q => q.Time));
                }

                deleteInfo = batch.RemovePoints(channelPoint);
                // RemovePoints must report one entry per channel that was asked for. For example,
                // two channels requested and one entry returned gives false, and the save and
                // delete log are skipped.
                if (null == deleteInfo || deleteInfo.Count != channelPoint.Count)
                {
                    return false;
                }

                updateRes = ApplicationsHelper.UpdateQCBatch(batch);
                RecordDeleteLog(batch.MaterialInfo.LotNo, pointsList, batch.CountInfo.AnalyzeMode);

                isSuccess = updateRes;
                return updateRes;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.RemoveQCPoints:fail, batch is {0}, " +
                        "currentQCType is {1}, currentIVDInfo is {2}, currentBatchNo is {3}, points is {4}, " +
                        "ret is {5}, updateRes is {6}.", batch, currentQCType, currentIVDInfo, currentBatchNo,
                        points, deleteInfo, updateRes);
                }
            }
        }

        /// <summary>
        /// Exports the first test of each identified point in the channel to fileName under
        /// Context.FileCacheDir. Unknown identifiers and points without tests are skipped without
        /// error. Any exception is logged and gives false.
        /// </summary>
        public bool HCPExport(CountChannelType channelType, string[] pointIdentifies, string fileName)
        {
            bool isSuccess = false;
            if (null == pointIdentifies || 0 >= pointIdentifies.Length || string.IsNullOrEmpty(fileName))
            {
                return false;
            } 
             
            try
            {
                IQCBatchBase batch = GetCurrentQCBatch();
                if (null == batch)
                {
                    return false;
                }

                IQCChannel channel = batch.Channels.FirstOrDefault(c => c.Type == channelType);
                if (null == channel)
                {
                    return false;
                }

                List<IQCTest> tests = new List<IQCTest>();
                foreach (var pointIdentifier in pointIdentifies)
                {
                    IQCPoint point = channel.FindPoint(pointIdentifier);
                    if (null != point && null != point.Tests)
                    {
                        IQCTest test = point.Tests.FirstOrDefault();
                        if (null != test)
                        {
                            tests.Add(test);
                        }
                    }
                }

                // The export result is returned and also decides whether the trace entry below is
                // written.
                isSuccess = HcpDataProcessService.Instance.ResolveQcCommData(batch, tests, Context.FileCacheDir, fileName);

                return isSuccess;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);

                return false;
            }
            finally
            {
                // Logs only when isSuccess is still false, which covers every early return and
                // every caught exception as well as a failed export.
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "QCManagementApp.HCPExport:fail, pointIdentifies is {0}", pointIdentifies);
            }
        }

        public QCMonthGraphDisplayInfo GetQCMonthGraphDisplayInfo()
        {
            QCDisplayConfig cfg = null;
            bool isSuccess = false;
            try
            {
                // A missing config gives fixed defaults: Date selection, Single drawing, Lot
                // display, and points that do not participate shown. That path is logged as a
                // failure because isSuccess stays false.
                cfg = ConfigProvider.ReadConfig<QCDisplayConfig>();
                if (null == cfg)
                {
                    return new QCMonthGraphDisplayInfo
                    {
                        PointSelectCondition = QCPointSelectCondition.Date,
                        GraphDrawType = QCGraphDrawType.Single,
                        DisplayType = QcMonthDisplayType.Lot,
                        ShowNotParticipateInPoint = true
                    };
                }

                isSuccess = true;
                // Returns the stored display info as it is, with no defaults filled in.
                return cfg.DisplayInfo;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.GetQCMonthGraphDisplayInfo:fail, cfg is {0}, isSuccess is {1}.", cfg, isSuccess);
                }
            }
        }

        public bool SetQCMonthGraphDisplayInfo(QCMonthGraphDisplayInfo displayInfo)
        {
            QCDisplayConfig cfg = null;
            bool updateRes = false;
            bool isSuccess = false;
            try
            {
                cfg = ConfigProvider.ReadConfig<QCDisplayConfig>();
                // A missing config, missing stored info or null argument gives false, and nothing
                // is written.
                if (null == cfg || null == cfg.DisplayInfo || null == displayInfo)
                {
                    return false;
                }

                // Saves only when the stored value compares unequal through !=. An equal value
                // returns true without writing to the config.
                if (cfg.DisplayInfo != displayInfo)
                {
                    cfg.DisplayInfo = displayInfo;
                    updateRes = cfg.UpdateConfig(false);
                    if (!updateRes)
                    {
                        return false;
                    }
                }

                isSuccess = true;
                return true;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.SetQCMonthGraphDisplayInfo:fail, displayInfo is {0}", displayInfo);
                }
            }
        }

        /// <summary>
        /// 导出指定日期段的质控信息
        /// </summary>
        /// <param name="identifer">质控批次标识符</param>
        /// <param name="srcStart">按数据创建日期的开始筛选时间</param>
        /// <param name="srcEnd">按数据创建日期的结束筛选时间</param>
        /// <returns>按指定时间段生成的质控数据文件名，文件中含有完整路径</returns>
        public string Export(string identifer, DateTime srcStart, DateTime srcEnd)
        {
            // An empty identifier throws here, while the later failure paths return null.
            if (string.IsNullOrEmpty(identifer))
            {
                throw new ArgumentNullException("identifier");
            }

            QCType qcType = QCType.LJ;
            IQCBatchBase batch = null;
            List<string> parameters = null;
            bool hasContent = false;
            bool isSuccess = false;
            try
            {
                // The lookup uses the app's current QC type, not a parameter, so the same
                // identifier can find different batches depending on that state.
                qcType = currentQCType;

                batch = ApplicationsHelper.QueryQCBatch(qcType, identifer);

                if (null != batch)
                {
                    // The display parameters depend on the batch's channel type and its single
                    // analyze mode. The sequenced list is what the export overload receives.
                    var sequenceParams = GetQCDisplayParams(batch.InstrumentInfo.InstrumentQCChannelType, 
                        new[] {batch.CountInfo.AnalyzeMode});
                    parameters = QCOperateService.Instance.GetSequenceQCDisplayParams(sequenceParams);
                }

                if (null == batch || null == parameters)
                {
                    return null;
                }

                // Delegates to the overload that takes the batch object. A null or empty path
                // counts as no content and as failure.
                string path = this.Export(batch, parameters, srcStart, srcEnd);

                hasContent = !string.IsNullOrEmpty(path);

                isSuccess = hasContent;
                return path;
            }
            finally
            {
                // Unlike the other methods, this writes a trace entry on every exit, whether it
                // succeeded or failed.
                GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.Export:finished, identifer is {0}, qctype is {1}, batch is {2}, parameters is {3}, " +
                    "hasContent is {4}, srcStart is {5}, srcEnd is {6}, isSuccess is {7}.",
                    identifer, qcType, batch, parameters, hasContent, srcStart, srcEnd, isSuccess);
            }
        }

        /// <summary>
        /// Posts one QC point's result to the active Lis. Posting is refused in exhibit mode and
        /// needs an active Lis, the current batch, the channel, the point and at least one test on
        /// that point.
        /// </summary>
        public bool Communicate(CountChannelType channelType, string pointIdenty)
        {
            if (ServerMode.Instance.IsExhibitMode)
            {
                return false;
            }

            ILis lis = null;
            bool retValue = false;
            IQCTest test = null;
            IQCBatchBase batch = null;
            IQCChannel channel = null;
            IQCPoint point = null;
  
            try
            {
                lis = LisActivateService.Instance.ActiveLis;
                if (null == lis)
                {
                    return false;
                }

                batch = GetCurrentQCBatch();
                if (null == batch)
                {
                    return false;
                }

                channel = batch.Channels.FirstOrDefault(c => c.Type == channelType);
                if (null == channel)
                {
                    return false;
                }

                point = channel.FindPoint(pointIdenty);
                if (null == point)
                {
                    return false;
                }

                // A point with no test is not posted, even though the request built below carries
                // only identifiers and no test data.
                test = point.Tests.FirstOrDefault();
                if (null == test)
                {
                    return false;
                }

                // The request holds a fresh request identifier from the Lis, the current time, the
                // batch identifier, the point identifier and the channel type.
                LisPostQCResultRequest request = new LisPostQCResultRequest(
                    lis.GenerateNewRequestIdentifier(),
                    DateTimeHelper.Now, batch.Identifier, pointIdenty, channelType);

                retValue = lis.PostResult(request);

                return retValue;
            }
            finally
            {
                // retValue stays false on every early return, so the log captures whichever lookup
                // stopped the post.
                if (!retValue)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.Communicate:fail, " +
                        "batch is {0}, lis is {1}, channel is {2}, point is {3}, test is {4}.",
                        batch, lis, channel, point, test);
                }
            }
        }
    }
}
