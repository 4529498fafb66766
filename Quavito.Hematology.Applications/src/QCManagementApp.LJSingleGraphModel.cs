/*
 * Builds the LJ single-graph QC batch model. For each channel of a batch it selects QC points,
 * either one group per run or grouped by date. It looks up each display parameter's limit range
 * and runs the LJ lost-control rules through OutOfControlService. It then packs per-point results
 * and per-point, per-parameter control statuses into QCChannelInfo objects. Control statuses are
 * gathered in a map keyed by point, then by parameter name, and default to InControl wherever no
 * rule result applies. The same class also writes a user log entry listing reference and limit
 * changes between a batch and an edited set model.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Repositories;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.Utility;
using System.Linq;
namespace Quavito.Hematology.Applications
{
    internal partial class QCManagementApp : ServiceProviderBase, IQCManagementApp
    {       
        #region LJ SingleGraph member func

        /// <summary>
        /// Maps each parameter name to the channel's limit range for it. Dictionary.Add throws if
        /// channelParams holds the same name twice. A null value is stored as it is, and the
        /// lost-rule methods below treat a null range as "no rule check".
        /// </summary>
        private Dictionary<string,QCParamVariableRange> CreateLJSingleGraphQCParamRangeInfo(IQCChannel channel, List<string> channelParams)
        {
            var info = new Dictionary<string, QCParamVariableRange>();
            foreach(string param in channelParams)
            {
                info.Add(param, channel.GetParamLimit(param));
            }

            return info;
        }

        private List<QCParamOutOfControlConclusion> CreateLJSingleGraphQCParamOutOfControlConclusion(IQCChannel channel, List<string> channelParams)
        {
            var qCParamOutOfControlConclusion = new List<QCParamOutOfControlConclusion>();
            // The result is ordered by select condition first and parameter second, so it holds
            // (number of enum values × channelParams.Count) entries. For example, 3 conditions and
            // 4 parameters give 12 conclusions.
            foreach (QCPointSelectCondition selectcond in Enum.GetValues(typeof(QCPointSelectCondition)))
            {
                foreach(string param in channelParams)
                {
                    qCParamOutOfControlConclusion.Add(channel.GetRecentParamOutOfControlConclusion(param, selectcond));
                }
            }

            return qCParamOutOfControlConclusion;
        }

        /// <summary>
        /// Returns points as a list of groups, the shape the rule engine and the point-info
        /// builders iterate. One gives every point its own single-item group, while Date and All
        /// share the channel's date grouping. Any condition not named in the switch yields an empty
        /// list.
        /// </summary>
        private List<IList<IQCPoint>> CreateLJSingalGraphQCSelectPoints(IQCChannel channel, QCPointSelectCondition selectCondition)
        {
            var selectPoints = new List<IList<IQCPoint>>();
            switch (selectCondition)
            {
                case QCPointSelectCondition.One:
                    selectPoints = ConvertSingleAllPointsToGroupByDatePoints(channel.SelectPoints());
                    break;
                case QCPointSelectCondition.Date:
                case QCPointSelectCondition.All:               
                    selectPoints = channel.SelectPointsGroupByDate();
                    break;
            }

            return selectPoints;
        }

        /// <summary>
        /// Produces one QCParamLostRuleCode per select condition for a single parameter. Each entry
        /// starts as QCLostRuleCode.None and is replaced only when a range is given and the rule
        /// engine returns a result.
        /// </summary>
        private List<QCParamLostRuleCode> CreateLJSingleGraphQCParamLostRuleCode(IQCChannel channel, string paramName, QCParamVariableRange range)
        {
            var allParamLostRules = new List<QCParamLostRuleCode>();
            // The points are reselected for every condition, so the same range is checked against
            // a per-run grouping for One and against date groups for Date and All.
            foreach (QCPointSelectCondition selectCondition in Enum.GetValues(typeof(QCPointSelectCondition)))
            {
                var selectPoints = CreateLJSingalGraphQCSelectPoints(channel, selectCondition);
                var item = new QCParamLostRuleCode(paramName, selectCondition, QCLostRuleCode.None);
                if (null != range)
                {                
                    var lostRule = CoreDomains.OutOfControlService.Instance.CalculateControlStatus(GetQCLJLostRule(), range, selectPoints);
                    if (null != lostRule)
                    {
                        item = new QCParamLostRuleCode(paramName, selectCondition, lostRule.LostControlCode);
                    }
                }

                allParamLostRules.Add(item);
            }

            return allParamLostRules;
        }

        /// <summary>
        /// Same outcome as the single-parameter overload but over many parameters. Each condition's
        /// point selection is made once and reused for every parameter, and each range is read from
        /// the channel rather than passed in.
        /// </summary>
        private List<QCParamLostRuleCode> CreateLJSingleGraphQCParamLostRuleCode(IQCChannel channel, List<string> channelParams)
        {
            var lostRules = new List<QCParamLostRuleCode>();
            foreach (QCPointSelectCondition selectCondition in Enum.GetValues(typeof(QCPointSelectCondition)))
            {
                var selectPoints = CreateLJSingalGraphQCSelectPoints(channel, selectCondition);
                foreach (string param in channelParams)
                {
					var range = channel.GetParamLimit(param);
                    // The default None stays in place when the parameter has no limit range or the
                    // rule engine finds nothing to report.
                    var item = new QCParamLostRuleCode(param, selectCondition, QCLostRuleCode.None);
					if (null != range)
					{
						var lostRule = CoreDomains.OutOfControlService.Instance.CalculateControlStatus(GetQCLJLostRule(), range, selectPoints);
						if (null != lostRule)
						{
							item = new QCParamLostRuleCode(param, selectCondition, lostRule.LostControlCode);
						}
					}

					lostRules.Add(item);
                }
            }

            return lostRules;
        }

        /// <summary>
        /// Builds one QCPointInfo per selected point, in group order and then point order within
        /// each group. Control statuses are computed up front for all points, using the channel's
        /// own limits for the given parameters.
        /// </summary>
        private List<QCPointInfo> CreateLJSingleGraphQCPointsInfo(IQCChannel channel,  List<string> channelParams, QCPointSelectCondition selectCondition)
        {
            var infoList = new List<QCPointInfo>();
            var points = CreateLJSingalGraphQCSelectPoints(channel, selectCondition);                                            
			// The point grouping passed here must be the same one iterated below; otherwise points
			// would miss their statuses and fall back to an empty map.
			var allPointParamControlStatus = CreateLJSingleGraphParamControlStatus(points, 
				CreateLJSingleGraphQCParamRangeInfo(channel, channelParams), channelParams);

			foreach (var pointsOneday in points)
			{
				foreach (var point in pointsOneday)
				{
					var item = new QCPointInfo();
					item.Time = point.Time;
					// The operator and the parameter results come only from the point's first
					// test. A point with no tests gets an empty operator string.
					item.Operater = point.Tests.Count > 0 ? point.Tests[0].Operater : string.Empty;
					item.IsNewBottle = point.IsNewBottle;
					item.Identifier = ((IEntityObject<string>)point).Identifier;
					item.ParamResults = CreateLJSingleGraphParamFinalResult(point, channelParams);
					// A point is absent from the status map only when channelParams is empty or
					// filling the map failed with a non-critical exception. It then gets an empty
					// status map rather than null.
					item.ParamControlStatus = (allPointParamControlStatus.Keys.Contains(point)) ? allPointParamControlStatus[point] : new Dictionary<string, QCPointControlStatus>();
					infoList.Add(item);
				}
			}

            return infoList;
        }

        /// <summary>
        /// Identical to the overload above except that the caller supplies the parameter ranges.
        /// Every name in channelParams must therefore be a key of range, or the indexer in
        /// CreateLJSingleGraphParamControlStatus throws.
        /// </summary>
        private List<QCPointInfo> CreateLJSingleGraphQCPointsInfo(IQCChannel channel,  List<string> channelParams, QCPointSelectCondition selectCondition, Dictionary<string, QCParamVariableRange> range)
        {
            var infoList = new List<QCPointInfo>();
            var points = CreateLJSingalGraphQCSelectPoints(channel, selectCondition);
			var allPointParamControlStatus = CreateLJSingleGraphParamControlStatus(points, range, channelParams);

            foreach (var pointsOneday in points)
            {
                foreach (var point in pointsOneday)
                {
                    var item = new QCPointInfo();
                    item.Time = point.Time;
                    item.Operater = point.Tests.Count > 0 ? point.Tests[0].Operater : string.Empty;
                    item.IsNewBottle = point.IsNewBottle;
                    item.Identifier = ((IEntityObject<string>)point).Identifier;	
					item.ParamResults = CreateLJSingleGraphParamFinalResult(point, channelParams);
					item.ParamControlStatus = (allPointParamControlStatus.Keys.Contains(point)) ? allPointParamControlStatus[point] : new Dictionary<string, QCPointControlStatus>();
                    infoList.Add(item);
                }
            }

            return infoList;
        }

		/// <summary>
		/// Returns point → (parameter → status) for every point in points and every parameter. For
		/// each parameter it runs the LJ lost rules against that parameter's range. When the range
		/// is null or the engine returns null, every point is marked InControl for that parameter.
		/// For example, with 2 parameters and 5 points, each of the 5 inner maps ends with 2
		/// entries.
		/// </summary>
		public Dictionary<IQCPoint, Dictionary<string, QCPointControlStatus>> CreateLJSingleGraphParamControlStatus(List<IList<IQCPoint>> points, Dictionary<string, QCParamVariableRange> paramRangeInfo, List<string> channelParams)
		{
			var allPointControlStatus = new Dictionary<IQCPoint, Dictionary<string, QCPointControlStatus>>();
			foreach (var param in channelParams)
			{
				// Indexing throws KeyNotFoundException if param is not a key of paramRangeInfo; a
				// key present with a null value just skips the rule check.
				if (null != paramRangeInfo[param])
				{
					var lostStatus = CoreDomains.OutOfControlService.Instance.CalculateControlStatus(GetQCLJLostRule(), paramRangeInfo[param], points);
					if (null != lostStatus)
					{
						SetQCpointControlStatus(allPointControlStatus, points, lostStatus, param);
						// Skips the InControl fallback below. The leaf setter never overwrites an
						// existing entry anyway, so running the fallback after a rule result would
						// have no effect.
						continue;
					}
				}

				SetQCpointControlStatus(allPointControlStatus, points, QCPointControlStatus.InControl, param);
			}

			return allPointControlStatus;
		}

		/// <summary>
		/// Copies a rule result onto every point. Points listed in result.InControlStatus get their
		/// computed status, and all other points get InControl. A non-critical exception is logged
		/// and swallowed, which leaves the map partly filled for this parameter.
		/// </summary>
		private void SetQCpointControlStatus(Dictionary<IQCPoint, Dictionary<string, QCPointControlStatus>> allPointControlStatus, List<IList<IQCPoint>> points, QCCalculateControlStatusResult result, string param)
		{
			try
			{
				foreach (var pointsPerDay in points)
				{
					foreach (var point in pointsPerDay)
					{
						if (result.InControlStatus.Keys.Contains(point))
						{
							SetQCpointControlStatus(allPointControlStatus, result.InControlStatus[point], param, point);
						}
						else
						{
							SetQCpointControlStatus(allPointControlStatus, QCPointControlStatus.InControl, param, point);
						}
					}
				}
			}
			catch(Exception ex)
			{
				GenericLogger<ExceptionLogger>.RecordInfo(ex);
				if (ExceptionHelper.IsCritialException(ex))
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Marks every point in every group with the same status for one parameter, using the same
		/// log-and-swallow handling for non-critical exceptions.
		/// </summary>
		private void SetQCpointControlStatus(Dictionary<IQCPoint, Dictionary<string, QCPointControlStatus>> allPointControlStatus, List<IList<IQCPoint>> points, QCPointControlStatus status, string param)
		{
			try
			{
				foreach (var pointsPerDay in points)
				{
					foreach (var point in pointsPerDay)
					{
						SetQCpointControlStatus(allPointControlStatus, status, param, point);
					}
				}
			}
			catch (Exception ex)
			{
				GenericLogger<ExceptionLogger>.RecordInfo(ex);
				if (ExceptionHelper.IsCritialException(ex))
				{
					throw;
				}
			}
		}

        /// <summary>
        /// Creates the point's inner map on first use. After that, the first status written for a
        /// given point and parameter wins and later writes are ignored. A point that appears in two
        /// groups therefore keeps the status from its first occurrence.
        /// </summary>
        private void SetQCpointControlStatus(Dictionary<IQCPoint, Dictionary<string, QCPointControlStatus>> allPointControlStatus, QCPointControlStatus status, string param, IQCPoint point)
        {
            try
            {
                if (!allPointControlStatus.Keys.Contains(point))
                {
                    Dictionary<string, QCPointControlStatus> status2param = new Dictionary<string, QCPointControlStatus>();
                    status2param.Add(param, status);
                    allPointControlStatus.Add(point, status2param);
                }
                else
                {
                    if (!allPointControlStatus[point].Keys.Contains(param))
                    {
                        allPointControlStatus[point].Add(param, status);
                    }
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns final results only for parameters that appear in the first test's
        /// ResultsInCurrentUnit and in pointParams. The list follows the order of the test's
        /// results, not of pointParams, and is empty when the point has no tests.
        /// </summary>
        private List<QCPointParamFinalResult> CreateLJSingleGraphParamFinalResult(IQCPoint point, List<string> pointParams)
        {
            var pointFinalParamResult = new List<QCPointParamFinalResult>();
            if (point.Tests.Count > 0)
            {
                var pointTest = point.Tests[0];
                foreach (ParamObject paramObj in pointTest.ResultsInCurrentUnit)
                {
                    if (pointParams.Contains(paramObj.Name))
                    {
                        var finalRslt = point.GetFinalResult(paramObj.Name);
                        pointFinalParamResult.Add(finalRslt);
                    }
                }
            }

            return pointFinalParamResult;
        }

        /// <summary>
        /// Model shown when no batch exists for fileNo: empty set info stamped with that batch
        /// number, with point selection One and no channel info assigned.
        /// </summary>
        private LJQCBatchModel CreateEmptyLJSingleGraphQCBatchModel(int fileNo)
        {
            var model = new LJQCBatchModel();
            model.QCSetInfo = QCLJSetModel.Empty;
            model.QCSetInfo.BatchNo = fileNo;
            model.PointSelectCondition = QCPointSelectCondition.One;         

            return model;
        }

        private List<QCChannelInfo> CreateLJSingleGraphQCChannelInfo(List<IQCChannel>channels, QCPointSelectCondition pointSelectCondition, InstrumentQCChannelType qcChannelType,string analyseMode)
        {
            var res = new List<QCChannelInfo>();
            // The display parameters are fetched for this channel type and analyse mode only, then
            // put in display sequence. The same ordered list drives points, ranges, conclusions
            // and lost-rule codes for each channel, so all four stay aligned.
            var qcDis = GetQCDisplayParams(qcChannelType,new string[]{analyseMode});
            var displayParamsForMonthLy = QCOperateService.Instance.GetSequenceQCDisplayParams(qcDis);
            foreach (var channel in channels)
            {                
                var item = new QCChannelInfo();
                item.State = channel.State;
                item.Type = channel.Type;
                item.TestPoints = CreateLJSingleGraphQCPointsInfo(channel, displayParamsForMonthLy, pointSelectCondition);
                item.ParamRangeInfo = CreateLJSingleGraphQCParamRangeInfo(channel, displayParamsForMonthLy);
				item.ParamOutOfControlConclusion = CreateLJSingleGraphQCParamOutOfControlConclusion(channel, displayParamsForMonthLy);
                item.ParamLostRuleCode = CreateLJSingleGraphQCParamLostRuleCode(channel, displayParamsForMonthLy);
                res.Add(item);
            }

            return res;
        }

        /// <summary>
        /// Builds channel info separately for Channels and AnalyzingChannels, using the batch's
        /// channel type and analyse mode for both. A null batch is rejected before any property
        /// access.
        /// </summary>
        private LJQCBatchModel CreateLJSingleGraphQCBatchModel(ILJQCBatch batch, QCPointSelectCondition pointSelectCondition)
        {
            if (batch == null)
            {
                throw new ArgumentNullException("batch");
            }

            var model = new LJQCBatchModel()
            {
                QCSetInfo = new QCLJSetModel(batch),                
                ChannelInfo = CreateLJSingleGraphQCChannelInfo(batch.Channels, pointSelectCondition, batch.InstrumentInfo.InstrumentQCChannelType,batch.CountInfo.AnalyzeMode),
                AnalyzingChannelInfo = CreateLJSingleGraphQCChannelInfo(batch.AnalyzingChannels,pointSelectCondition, batch.InstrumentInfo.InstrumentQCChannelType,batch.CountInfo.AnalyzeMode),
                PointSelectCondition = pointSelectCondition,
            };
            
            return model;
        }

        #region COM
        /// <summary>
        /// convert single dimension all points to double dimenssion points that each dimension is grouped by day
        /// </summary>
        private List<IList<IQCPoint>> ConvertSingleAllPointsToGroupByDatePoints(List<IQCPoint> points)
        {
            // Example: points A, B, C become [[A], [B], [C]], so each run is treated as its own
            // group. A null input gives an empty list.
            var res = new List<IList<IQCPoint>>();
            if (points == null)
            {
                return res;
            }

            foreach (var point in points)
            {
                var groupByDate = new List<IQCPoint>();
                groupByDate.Add(point);
                res.Add(groupByDate);
            }

            return res;
        }
        
        /// <summary>
        /// Compares each channel's current reference values and limits with those in src and
        /// records one user log entry describing the changes. Nothing is logged when no differences
        /// are found.
        /// </summary>
        private void RecordLimitsModifyLog(ILJQCBatch batch, QCLJSetModel src)
        {
            var operatorStr = LogHelper.GetOperatorStr(context);
            StringBuilder sbAll = new StringBuilder();
            string reference = ResManager.GetStrOrId("IDS_QC_REFERENCE");
            string reference2 = ResManager.GetStrOrId("IDS_QC_LIMIT");
            foreach (var channel in batch.Channels)
            {
                // A channel is compared only if it has selected points and src holds limits for
                // its channel type.
                if (channel.SelectPoints().Count > 0 && src.RefLimits.ContainsKey(channel.Type))
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (var workingRef in channel.RefLimitsInCurrentUnit)
                    {
                        var srcRef = src.RefLimits[channel.Type].FirstOrDefault(p => p.ParamName == workingRef.ParamName);
                        if (srcRef != null)
                        {
                            var getUnit = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(u => u.ParamName == workingRef.ParamName && u.Unit == workingRef.Unit);
                            // Values are compared as formatted text using the parameter's unit
                            // digit count. For example, with Digit 1, working 4.54 and source 4.51
                            // both format to "4.5" and no change is logged. Without unit info the
                            // format string is empty and the default ToString is used.
                            string digit = getUnit == null ? string.Empty : string.Format("F{0}", getUnit.Digit);
                            string paramName = ParaNameWords.ParamIdsMap.ContainsKey(workingRef.ParamName) ? ResManager.GetStrOrId(ParaNameWords.ParamIdsMap[workingRef.ParamName]) : workingRef.ParamName;
                            string wokingRef = workingRef.RefValue.HasValue ? workingRef.RefValue.Value.ToString(digit) : string.Empty;
                            string srcRefValue = srcRef.RefValue.HasValue ? srcRef.RefValue.Value.ToString(digit) : string.Empty;
                            if (!wokingRef.Equals(srcRefValue))
                            {
                                // Each change is appended as " name+suffix:old->new," so entries
                                // for the whole log line end in a comma.
                                sb.Append(string.Format(" {0}:{1}->{2},", paramName + reference, srcRefValue, wokingRef));
                            }
                            string workingLimit = workingRef.Limit.HasValue ? workingRef.Limit.Value.ToString(digit) : string.Empty;
                            string srcLimit = srcRef.Limit.HasValue ? srcRef.Limit.Value.ToString(digit) : string.Empty;
                            if (!workingLimit.Equals(srcLimit))
                            {
                                sb.Append(string.Format(" {0}:{1}->{2},", paramName + reference2, srcLimit, workingLimit));
                            }
                        }
                    }
                    if (sb.Length > 0)
                    {
                        // Only the Default channel gets no channel-name prefix; every other
                        // channel type is prefixed with its display name and a colon.
                        sbAll.Append((channel.Type == CountChannelType.Default ? string.Empty : GetCountChannelName(channel.Type) + ":") + sb.ToString());
                        sb.Clear();
                    }
                }
            }

            if (sbAll.Length > 0)
            {
                // Drops only the final trailing comma. The commas between entries and between
                // channel segments stay as separators.
                string descriptionstr = sbAll.Remove(sbAll.Length - 1, 1).ToString();
                UserLogger.RecordEvent(string.Empty, operatorStr, LogType.OtherLog, ResManager.GetStrOrId("IDS_LOG_EDIT"), string.Format(ResManager.GetStrOrId("IDS_SET_SERIAL_NO") + ":" + src.QCInstrumentInfo.SerialNo + "," + ResManager.GetStrOrId("IDS_MENU_LJQC") + ResManager.GetStrOrId("IDS_STATIC_FILE_NO") + ":" + src.BatchNo.ToString() + "," + descriptionstr), LogHelper.GetAccessLevel(context));
                
            }
        }

        /// <summary>
        /// Resource-based display name for CRP channels 1–4. Default and any other value map to an
        /// empty string.
        /// </summary>
        public string GetCountChannelName(CountChannelType channel)
        {
            switch (channel)
            {
                case CountChannelType.Default:
                    return string.Empty;
                case CountChannelType.Crp1:
                    return ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_1");
                case CountChannelType.Crp2:
                    return ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_2");
                case CountChannelType.Crp3:
                    return ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_3");
                case CountChannelType.Crp4:
                    return ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_4");
                default:
                    return string.Empty;
            }
        }

        private void UpdateCurLJMonthlyGraphicModel(QCPointSelectCondition condition, QCMonthDisplayInfo displayInfo, InstrumentQCChannelType qcChannelType)
        {
            // Replaces the cached monthly graph model with a newly built one, discarding the
            // previous instance.
            curLJMonthlyGraphModel = CreateLJMonthlyGraphModel(condition, displayInfo, qcChannelType);
        }
        #endregion

        #endregion
    }
}
