/*
 * Builds the point series that monthQCCtrl plots for each QC level and lot, and checks, saves and
 * change-detects the mean and SD typed per lot row. RefreshGraphics draws from stored data:
 * GetLJQCBatchModel finds a batch summary in the view model's DTO, and GetSqcResult(level,
 * batchNo) fetches its channel for the current parameter and channel type. That channel goes to
 * GetSqcResult(info, level), which turns test points into chart points and takes mean and SD from
 * GetCurrentQCParamVariableRange. ManualRefreshGraphics instead builds channels from the lot combo
 * boxes and mean/SD text boxes. Both read the shared curParaName, CurChannelType and
 * curPanelDisplayType, and both clear, fill, configure and then render the chart in that order.
 */
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
	using LabXpertDmuClient;
	using Quavito.Hematology.CustomControls;
	using Quavito.Hematology.LabXpertServices;
	using Quavito.Hematology.PublicControls;
	using Quavito.Hematology.Utility;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;

	public partial class QCMonthPanel : QCPanelBase
	{
		/// <summary>
		/// A range in ParamRangeInfo wins over StatisticsParamRangeInfo. A key that is present but
		/// holds null falls through to the statistics range. The result is null when the channel
		/// has no test points or neither dictionary has the parameter.
		/// </summary>
		private QCParamVariableRange GetCurrentQCParamVariableRange(QCChannelInfo channel, string param)
		{
			if (channel == null || channel.TestPoints.Count <= 0)
			{
				return null;
			}

			// 月质控图页面上有手动改变过数值
			if (channel.ParamRangeInfo != null
				&& channel.ParamRangeInfo.Keys.Contains<string>(param)
				&& channel.ParamRangeInfo[param] != null)
			{
				return channel.ParamRangeInfo[param];
			}

			// 月质控图页面上没有手动改变过数值——初始数值 是 质控品跟批号的统计数据
			if (channel.StatisticsParamRangeInfo != null
				&& channel.StatisticsParamRangeInfo.Keys.Contains<string>(param))
			{
				return channel.StatisticsParamRangeInfo[param];
			}
			return null;

		}

		/// <summary>
		/// Resolves the summary's channel for the current parameter and channel type, then applies
		/// the same range priority as the overload above.
		/// </summary>
		private QCParamVariableRange GetCurrentQCParamVariableRange(QCBatchSummary summary)
		{
			if (summary == null)
			{
				return null;
			}
			string currentParam = curParaName;
			var channel = QCLJMonthlyGraphicViewModel.Instance.GetChannelInfo(summary.Identifier, CurChannelType, currentParam);
			return GetCurrentQCParamVariableRange(channel, currentParam);
		}

		/// <summary>
		/// The list always starts with QCBacthInfo.Empty, so the lot choices include a blank entry.
		/// A null or empty array yields just that entry, and null summaries are skipped.
		/// </summary>
		private List<QCBacthInfo> GetLJQCBatchModelLotNo(QCBatchSummary[] summaries)
		{
			List<QCBacthInfo> models = new List<QCBacthInfo>();
			models.Add(QCBacthInfo.Empty);
			if (null != summaries && summaries.Length > 0)
			{
				foreach (QCBatchSummary summary in summaries)
				{
					if (null != summary)
					{
						models.Add(new QCBacthInfo(summary.Identifier, summary.QCMaterialInfo.LotNo, summary.BatchNo, false));
					}
				}
			}

			return models;
		}

		/// <summary>
		/// Chart captions are set before data is loaded. With an empty DTO, CRP and A1c pass four
		/// nulls (two levels by two lots) and other modes pass six (three levels by two lots). In
		/// the non-empty branch, a display type other than A1c, CRP or Blood loads no data, so the
		/// chart stays cleared.
		/// </summary>
		private void RefreshGraphics()
		{
			monthQCCtrl.ClearData();
			RefreshMonthQCCtrlLanguage();

			if (IsDtoEmpty)
			{
				if (curPanelDisplayType != QCMonthPanelDisplayType.CRP && curPanelDisplayType != QCMonthPanelDisplayType.A1c)
				{
					monthQCCtrl.SetData(null, null, null, null, null, null);
				}
				else
				{
					monthQCCtrl.SetData(null, null, null, null);
				}
			}
			else
			{
				// Slots 0 and 1 of GetCbxBatchNo pick the first and second lot of a level. A lot
				// with no data yields a null series, which the chart receives as is.
				if (curPanelDisplayType == QCMonthPanelDisplayType.A1c)
				{
					monthQCCtrl.SetData(
							GetSqcResult(QCMaterialLevel.Crl1, GetCbxBatchNo(QCMaterialLevel.Crl1, 0)),
							GetSqcResult(QCMaterialLevel.Crl1, GetCbxBatchNo(QCMaterialLevel.Crl1, 1)),
							GetSqcResult(QCMaterialLevel.Crl2, GetCbxBatchNo(QCMaterialLevel.Crl2, 0)),
							GetSqcResult(QCMaterialLevel.Crl2, GetCbxBatchNo(QCMaterialLevel.Crl2, 1)));
				}
				else if (curPanelDisplayType == QCMonthPanelDisplayType.CRP)
				{
					monthQCCtrl.SetData(
							GetSqcResult(QCMaterialLevel.Normal, GetCbxBatchNo(QCMaterialLevel.Normal, 0)),
							GetSqcResult(QCMaterialLevel.Normal, GetCbxBatchNo(QCMaterialLevel.Normal, 1)),
							GetSqcResult(QCMaterialLevel.Abnormal, GetCbxBatchNo(QCMaterialLevel.Abnormal, 0)),
							GetSqcResult(QCMaterialLevel.Abnormal, GetCbxBatchNo(QCMaterialLevel.Abnormal, 1)));
				}
				else if (curPanelDisplayType == QCMonthPanelDisplayType.Blood)
				{
					monthQCCtrl.SetData(
							GetSqcResult(QCMaterialLevel.High, GetCbxBatchNo(QCMaterialLevel.High, 0)),
							GetSqcResult(QCMaterialLevel.High, GetCbxBatchNo(QCMaterialLevel.High, 1)),
							GetSqcResult(QCMaterialLevel.Middle, GetCbxBatchNo(QCMaterialLevel.Middle, 0)),
							GetSqcResult(QCMaterialLevel.Middle, GetCbxBatchNo(QCMaterialLevel.Middle, 1)),
							GetSqcResult(QCMaterialLevel.Low, GetCbxBatchNo(QCMaterialLevel.Low, 0)),
							GetSqcResult(QCMaterialLevel.Low, GetCbxBatchNo(QCMaterialLevel.Low, 1)));
				}
			}

			// Display options are applied after SetData and before Render, so the drawing uses the
			// current settings.
			monthQCCtrl.ShowOnOneGraph = ShowOnOneGraph;
			monthQCCtrl.SqcDataRangeType = DataRangeType;
			monthQCCtrl.SqcShowType = ControlPointSelectCondition;
			monthQCCtrl.Render();
		}

		/// <summary>
		/// Previews unsaved edits by building every series from the selected lots and the typed
		/// mean/SD rather than stored ranges. The High row of controls feeds the first level and
		/// the Normal row feeds the second; for example, in CRP cbxHighLot1 with tbxHighMean1 feeds
		/// the Normal level. The Low row is used only in Blood mode.
		/// </summary>
		private void ManualRefreshGraphics()
		{
			monthQCCtrl.ClearData();
			RefreshMonthQCCtrlLanguage();

			if (curPanelDisplayType == QCMonthPanelDisplayType.A1c)
			{
				monthQCCtrl.SetData(
					GetSqcResult(GetQCLJMonthlyGraphicModelChannelInfo(QCMaterialLevel.Crl1, GetBatchIdentifier(cbxHighLot1), GetBatchNo(cbxHighLot1), tbxHighMean1.Text, tbxHighSD1.Text), QCMaterialLevel.Crl1),
					GetSqcResult(GetQCLJMonthlyGraphicModelChannelInfo(QCMaterialLevel.Crl1, GetBatchIdentifier(cbxHighLot2), GetBatchNo(cbxHighLot2), tbxHighMean2.Text, tbxHighSD2.Text), QCMaterialLevel.Crl1),
					GetSqcResult(GetQCLJMonthlyGraphicModelChannelInfo(QCMaterialLevel.Crl2, GetBatchIdentifier(cbxNormalLot1), GetBatchNo(cbxNormalLot1), tbxNormalMean1.Text, tbxNormalSD1.Text), QCMaterialLevel.Crl2),
					GetSqcResult(GetQCLJMonthlyGraphicModelChannelInfo(QCMaterialLevel.Crl2, GetBatchIdentifier(cbxNormalLot2), GetBatchNo(cbxNormalLot2), tbxNormalMean2.Text, tbxNormalSD2.Text), QCMaterialLevel.Crl2));
			}
			else if (curPanelDisplayType == QCMonthPanelDisplayType.CRP)
			{
				monthQCCtrl.SetData(
					GetSqcResult(GetQCLJMonthlyGraphicModelChannelInfo(QCMaterialLevel.Normal, GetBatchIdentifier(cbxHighLot1), GetBatchNo(cbxHighLot1), tbxHighMean1.Text, tbxHighSD1.Text), QCMaterialLevel.Normal),
					GetSqcResult(GetQCLJMonthlyGraphicModelChannelInfo(QCMaterialLevel.Normal, GetBatchIdentifier(cbxHighLot2), GetBatchNo(cbxHighLot2), tbxHighMean2.Text, tbxHighSD2.Text), QCMaterialLevel.Normal),
					GetSqcResult(GetQCLJMonthlyGraphicModelChannelInfo(QCMaterialLevel.Abnormal, GetBatchIdentifier(cbxNormalLot1), GetBatchNo(cbxNormalLot1), tbxNormalMean1.Text, tbxNormalSD1.Text), QCMaterialLevel.Abnormal),
					GetSqcResult(GetQCLJMonthlyGraphicModelChannelInfo(QCMaterialLevel.Abnormal, GetBatchIdentifier(cbxNormalLot2), GetBatchNo(cbxNormalLot2), tbxNormalMean2.Text, tbxNormalSD2.Text), QCMaterialLevel.Abnormal));
			}
			else if (curPanelDisplayType == QCMonthPanelDisplayType.Blood)
			{
				monthQCCtrl.SetData(
					GetSqcResult(GetQCLJMonthlyGraphicModelChannelInfo(QCMaterialLevel.High, GetBatchIdentifier(cbxHighLot1), GetBatchNo(cbxHighLot1), tbxHighMean1.Text, tbxHighSD1.Text), QCMaterialLevel.High),
					GetSqcResult(GetQCLJMonthlyGraphicModelChannelInfo(QCMaterialLevel.High, GetBatchIdentifier(cbxHighLot2), GetBatchNo(cbxHighLot2), tbxHighMean2.Text, tbxHighSD2.Text), QCMaterialLevel.High),
					GetSqcResult(GetQCLJMonthlyGraphicModelChannelInfo(QCMaterialLevel.Middle, GetBatchIdentifier(cbxNormalLot1), GetBatchNo(cbxNormalLot1), tbxNormalMean1.Text, tbxNormalSD1.Text), QCMaterialLevel.Middle),
					GetSqcResult(GetQCLJMonthlyGraphicModelChannelInfo(QCMaterialLevel.Middle, GetBatchIdentifier(cbxNormalLot2), GetBatchNo(cbxNormalLot2), tbxNormalMean2.Text, tbxNormalSD2.Text), QCMaterialLevel.Middle),
					GetSqcResult(GetQCLJMonthlyGraphicModelChannelInfo(QCMaterialLevel.Low, GetBatchIdentifier(cbxLowLot1), GetBatchNo(cbxLowLot1), tbxLowMean1.Text, tbxLowSD1.Text), QCMaterialLevel.Low),
					GetSqcResult(GetQCLJMonthlyGraphicModelChannelInfo(QCMaterialLevel.Low, GetBatchIdentifier(cbxLowLot2), GetBatchNo(cbxLowLot2), tbxLowMean2.Text, tbxLowSD2.Text), QCMaterialLevel.Low));
			}

			monthQCCtrl.ShowOnOneGraph = ShowOnOneGraph;
			monthQCCtrl.SqcDataRangeType = DataRangeType;
			monthQCCtrl.SqcShowType = ControlPointSelectCondition;
			RefreshMonthQCCtrlLanguage();
			monthQCCtrl.Render();
		}

		/// <summary>
		/// Two-level modes set only the H and M captions, so LevelLStr keeps its earlier value.
		/// Every mode other than A1c and CRP gets three captions.
		/// </summary>
		private void RefreshMonthQCCtrlLanguage()
		{
			if (curPanelDisplayType == QCMonthPanelDisplayType.A1c)
			{
				SetMonthQCCtrlStr(QCHelper.GetLevelStr(QCMaterialLevel.Crl1), QCHelper.GetLevelStr(QCMaterialLevel.Crl2));
			}
			else if (curPanelDisplayType == QCMonthPanelDisplayType.CRP)
			{
				SetMonthQCCtrlStr(QCHelper.GetLevelStr(QCMaterialLevel.Normal), QCHelper.GetLevelStr(QCMaterialLevel.Abnormal));
			}
			else
			{
				SetMonthQCCtrlStr(QCHelper.GetLevelStr(QCMaterialLevel.High), QCHelper.GetLevelStr(QCMaterialLevel.Middle), QCHelper.GetLevelStr(QCMaterialLevel.Low));
			}
		}

		/// <summary>
		/// The H and M slots take the first and second level captions whatever their names; in CRP,
		/// H shows Normal and M shows Abnormal.
		/// </summary>
		private void SetMonthQCCtrlStr(string highStr, string midStr)
		{
			monthQCCtrl.LevelHStr = highStr;
			monthQCCtrl.LevelMStr = midStr;
		}

		private void SetMonthQCCtrlStr(string highStr, string midStr, string lowStr)
		{
			SetMonthQCCtrlStr(highStr, midStr);
			monthQCCtrl.LevelLStr = lowStr;
		}

		/// <summary>
		/// Returns null when info is null, the level is not shown on this panel, or there are no
		/// points. It also returns null when no mean and SD can be found.
		/// </summary>
		private SqcResult GetSqcResult(QCChannelInfo info, QCMaterialLevel level)
		{
			if (info == null
				|| !ContainQcLevel(level))
			{
				return null;
			}

			QCPointInfo[] points = info.TestPoints.ToArray();
			int pointsCount = points.Count();

			string param = curParaName;
			string param_fmt = CurrentParamFmt;
			if (points == null || points.Length <= 0)
			{
				return null;
			}
			// At least one point must have both a control status and a result for the current
			// parameter; otherwise the whole series is dropped.
			if (points.Count<QCPointInfo>(p =>
				p.ParamControlStatus.Keys.Contains<string>(param)
				&& p.ParamResults.Count<QCPointParamFinalResult>(n => n.Name == param) > 0
				) <= 0)
			{
				return null;
			}

			OneSqcResult[] pointArray = new OneSqcResult[pointsCount];
			for (int i = 0; i < pointsCount; i++)
			{
				QCPointParamFinalResult pointResult = points[i].ParamResults.FirstOrDefault<QCPointParamFinalResult>(n => n.Name == param);

				OneSqcResult pointResultModel = pointArray[i];
				// A point without a result is still kept, so dates stay in sequence. It is marked
				// invalid and in control, and shows EmptyParamValue.
				if (pointResult == null)
				{
					pointResultModel.Isvalid = false;
					pointResultModel.PointStatus = QCPointStatus.InControl;
					pointResultModel.SqcOperator = points[i].Operater;
					pointResultModel.SqcDate = points[i].Time;
					pointResultModel.NewBottle = points[i].IsNewBottle;
					pointResultModel.SqcValue = EmptyParamValue;
					pointResultModel.IsCurrent = points[i].Show;
					pointArray[i] = pointResultModel;
				}
				else
				{
					pointResultModel.Isvalid = pointResult.IsResultValid;
					// A missing status key defaults to InControl rather than failing.
					pointResultModel.PointStatus = points[i].ParamControlStatus.Keys.Contains<string>(param) ? QCHelper.ToQCPointStatus(points[i].ParamControlStatus[param]) : QCPointStatus.InControl;

					pointResultModel.SqcOperator = points[i].Operater;
					pointResultModel.SqcDate = points[i].Time;
					pointResultModel.NewBottle = points[i].IsNewBottle;
					double value = 0d;
					// The result is parsed from its text form. If parsing fails, TryParse leaves
					// value at 0, so an unparsable result plots as zero.
					double.TryParse(pointResult.Result.ToString(), out value);
					pointResultModel.SqcValue = value;
					pointResultModel.IsCurrent = points[i].Show;
					pointArray[i] = pointResultModel;
				}

			}

			// The range is looked up only after the points are built. A range missing either mean
			// or SD discards the whole series.
			QCParamVariableRange range = GetCurrentQCParamVariableRange(info, param);
			if (range == null || !range.SD.HasValue || !range.Mean.HasValue)
			{
				return null;
			}

			// CV is SD as a percentage of mean: SD 0.5 and mean 10 give 5. A zero mean gives
			// Infinity, or NaN when SD is also zero, and both are reset to 0 below.
			double cv = range.SD.Value * 100 / range.Mean.Value;

			if (double.IsNaN(cv) || double.IsInfinity(cv))
			{
				cv = 0;
			}

			return new SqcResult(DataDictionary.GetParamName(param), CurrentMonthlyControParamFmt, param_fmt, CVFmt, range.Mean.Value, range.SD.Value, cv, ParamShowHigh, ParamShowLow, pointArray);

		}

		/// <summary>
		/// 获取月质控数据——通过LabXpertDmuClient服务
		/// </summary>
		private SqcResult GetSqcResult(QCMaterialLevel level, int batchNo)
		{
			// 获取对应质控品的统计数据
			if (IsDtoEmpty
				|| !ContainQcLevel(level)
				|| batchNo < 1
				|| batchNo > 100)
			{
				// Batch numbers outside 1 to 100 return null, as do an empty DTO and a level the
				// panel does not show. For example, 0 returns null.
				return null;
			}

			QCBatchSummary summary = GetLJQCBatchModel(level, batchNo);
			if (null == summary)
			{
				return null;
			}
			string currentParam = curParaName;
			CountChannelType channelType = CurChannelType;
			// This check needs the parameter in ParamRangeInfo itself. A channel that has only a
			// statistics range produces no series on this path, although
			// GetCurrentQCParamVariableRange would accept it.
			QCChannelInfo channel = QCLJMonthlyGraphicViewModel.Instance.GetChannelInfo(summary.Identifier, channelType, currentParam);

			// 未设置参数的质控数据
			if (null == channel
				|| !channel.ParamRangeInfo.Keys.Contains(currentParam)
				|| channel.TestPoints == null
				|| 0 >= channel.TestPoints.Count)
			{
				return null;
			}

			return GetSqcResult(channel, level);
		}

		/// <summary>
		/// Repeats the guards of its callers, since it can also be reached directly. It returns the
		/// first summary in the level's lot list whose BatchNo matches.
		/// </summary>
		private QCBatchSummary GetLJQCBatchModel(QCMaterialLevel level, int batchNo)
		{
			if (IsDtoEmpty || batchNo < 1 || batchNo > 100 || !ContainQcLevel(level))
			{
				return null;
			}

			QCLJMonthlyGraphicModel monthlyModel = QCLJMonthlyGraphicViewModel.Instance.QCLjMonthlyGraphModelDto;
			if (null == monthlyModel)
			{
				return null;
			}

			// None, a null lot list and an unmatched batch number all return null. Crl1 and Crl2
			// are resolved by the DTO's own GetLJQCBatchModel.
			switch (level)
			{
				case QCMaterialLevel.None:
					return null;
				case QCMaterialLevel.High:
					if (null == monthlyModel.HighLot)
					{
						return null;
					}
					return monthlyModel.HighLot.FirstOrDefault(item => item.BatchNo == batchNo);
				case QCMaterialLevel.Middle:
					if (null == monthlyModel.MiddleLot)
					{
						return null;
					}
					return monthlyModel.MiddleLot.FirstOrDefault(item => item.BatchNo == batchNo);
				case QCMaterialLevel.Low:
					if (null == monthlyModel.LowLot)
					{
						return null;
					}
					return monthlyModel.LowLot.FirstOrDefault(item => item.BatchNo == batchNo);
				case QCMaterialLevel.Normal:
					if (null == monthlyModel.NormalLot)
					{
						return null;
					}
					return monthlyModel.NormalLot.FirstOrDefault(item => item.BatchNo == batchNo);
				case QCMaterialLevel.Abnormal:
					if (null == monthlyModel.AbnormalLot)
					{
						return null;
					}
					return monthlyModel.AbnormalLot.FirstOrDefault(item => item.BatchNo == batchNo);
				case QCMaterialLevel.Crl1:
				case QCMaterialLevel.Crl2:
					return monthlyModel.GetLJQCBatchModel(level, batchNo);
				default:
					return null;
			}

		}

		/// <summary>
		/// A row with blank lot text has no lot and counts as valid. Mean is checked before SD, so
		/// at most one tip appears. Disabled boxes are skipped, and numeric format is checked only
		/// when saving.
		/// </summary>
		private bool IsMonthQCParamVariableRangeValid(MRComboBox cbx, MRTextBox mean, MRTextBox sd)
		{
			if (string.IsNullOrEmpty(cbx.Text))
			{
				return true;
			}

			if (mean.Enabled && string.IsNullOrEmpty(mean.Text))
			{
				tips.ShowTips(mean, ResManager.GetStrOrId("IDS_SET_CANNOT_EMPTY"));
				return false;
			}

			if (sd.Enabled && string.IsNullOrEmpty(sd.Text))
			{
				tips.ShowTips(sd, ResManager.GetStrOrId("IDS_SET_CANNOT_EMPTY"));
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns true without saving when no lot is selected or either box is disabled. It
		/// returns false when a number fails to parse. Otherwise the result comes from the service
		/// call.
		/// </summary>
		private bool SaveMonthQCParamVariableRange(MRComboBox cbx, MRTextBox mean, MRTextBox sd)
		{
			string cbxIdentifier = GetBatchIdentifier(cbx);
			int cbxBatchNo = GetBatchNo(cbx);
			double newMeanValue = Double.MaxValue;
			double newSdValue = Double.MaxValue;
			bool isMeanValueValid = mean.Enabled ? double.TryParse(mean.Text, out newMeanValue) : true;
			bool isSdValueValid = sd.Enabled ? double.TryParse(sd.Text, out newSdValue) : true;
			// A batch number equal to int.MaxValue or int.MinValue is treated as invalid.
			bool isBatchNoValid = int.MaxValue != cbxBatchNo && int.MinValue != cbxBatchNo;

			// Parsing happens before this early exit, but its results are only used after it.
			if (string.IsNullOrEmpty(cbx.Text) || !mean.Enabled || !sd.Enabled)
			{
				return true;
			}

			if (!isMeanValueValid || !isSdValueValid || !isBatchNoValid)
			{
				return false;
			}

			QCMonthlyGraphiclParamRangeInfo monthlyGraphicParamRangeInfo = new QCMonthlyGraphiclParamRangeInfo();
			monthlyGraphicParamRangeInfo.Display = CurDisplayInfo;
			monthlyGraphicParamRangeInfo.Range = new QCParamVariableRange();
			monthlyGraphicParamRangeInfo.Identifier = cbxIdentifier;
			monthlyGraphicParamRangeInfo.FielNo = cbxBatchNo;
			monthlyGraphicParamRangeInfo.Display = CurDisplayInfo;
			monthlyGraphicParamRangeInfo.Range.Mean = newMeanValue;
			monthlyGraphicParamRangeInfo.Range.SD = newSdValue;
			monthlyGraphicParamRangeInfo.Range.Unit = CurrentParamUnit;
			monthlyGraphicParamRangeInfo.PointSelectCondition = CurPointSelectCondition;
			monthlyGraphicParamRangeInfo.Range.Name = curParaName;
			// The panel's channel type is cast to the CommonTypes enum that the service model
			// uses.
			monthlyGraphicParamRangeInfo.ChannelType = (Quavito.Hematology.CommonTypes.CountChannelType)CurChannelType;
			return ClientServiceOP.Instance.QCManagementService.SetQCLJMonthlyGraphicModelParamMeanSd(monthlyGraphicParamRangeInfo);
		}

		/// <summary>
		/// Checks the six lot rows in a fixed order and stops at the first change found.
		/// </summary>
		private bool IsInputChanged()
		{
			if (IsMonthlyGraphParamRangeChanged(cbxHighLot1, tbxHighMean1, tbxHighSD1, RangeInfoType.HighOne))
			{
				return true;
			}

			if (IsMonthlyGraphParamRangeChanged(cbxHighLot2, tbxHighMean2, tbxHighSD2, RangeInfoType.HighTwo))
			{
				return true;
			}

			if (IsMonthlyGraphParamRangeChanged(cbxNormalLot1, tbxNormalMean1, tbxNormalSD1, RangeInfoType.NormalOne))
			{
				return true;
			}

			if (IsMonthlyGraphParamRangeChanged(cbxNormalLot2, tbxNormalMean2, tbxNormalSD2, RangeInfoType.NormalTwo))
			{
				return true;
			}

			if (IsMonthlyGraphParamRangeChanged(cbxLowLot1, tbxLowMean1, tbxLowSD1, RangeInfoType.LowOne))
			{
				return true;
			}

			if (IsMonthlyGraphParamRangeChanged(cbxLowLot2, tbxLowMean2, tbxLowSD2, RangeInfoType.LowTwo))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// A row with both boxes disabled never counts as changed. A row with no stored original
		/// always counts as changed.
		/// </summary>
		private bool IsMonthlyGraphParamRangeChanged(MRComboBox cbx, MRTextBox mean, MRTextBox sd, RangeInfoType type)
		{
			if (!mean.Enabled && !sd.Enabled)
			{
				return false;
			}

			if (!orgRangeInfo.Keys.Contains(type))
			{
				return true;
			}

			// Compares the box Text with the stored Mean and Sd using Equals on the string, which
			// is not a numeric comparison.
			if (!mean.Text.Equals(orgRangeInfo[type].Mean) || !sd.Text.Equals(orgRangeInfo[type].Sd))
			{
				return true;
			}

			return false;
		}

		private void SetTbxRangeInfo(MRTextBox control)
		{
			if (control == null || string.IsNullOrEmpty(control.Text.Trim()))
			{
				return;
			}

			control.Text = Convert.ToDouble(control.Text.Trim()).ToString(CurrentParamFmt);
		}
	}
}
