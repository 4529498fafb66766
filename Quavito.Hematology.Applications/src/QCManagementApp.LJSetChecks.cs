/*
 * Keeps the current LJ chart models (multi, single graph and monthly) in step with batch and
 * configuration events, and holds helpers used when an LJ set is saved. Each event handler
 * rebuilds a model only when that model shows the affected batch or instrument, then replaces the
 * per-instrument token in qcSetTokens with a new time-stamped value. Before a usable set is saved,
 * an in-use batch that clashes with it by sample ID, or by level on A1c channels, is marked
 * unused: first on the analyzer, then in the repository. Other helpers filter reference limits to
 * the parameters an instrument supports, add derived CRP limits and pick a free batch number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 质控管理应用
    /// </summary>
    internal partial class QCManagementApp : ServiceProviderBase, IQCManagementApp
    {
        #region LJ质控事件响应

        /// <summary>
        /// Each model is refreshed on its own. The multi model refreshes on a batch-number match
        /// alone. The single graph also needs needUpdateLJSingleGraphModel. The monthly model needs
        /// needUpdateLJMonthlyGraphModel plus either check below. The token is renewed even when no
        /// model was touched.
        /// </summary>
        void OnBatchUpdated(object sender, QCBatchRepositoryUpdateEventArgs<ILJQCBatch> e)
        {
            // The model and its QCSetInfo are checked for null before BatchNo is read, so a model
            // with no set loaded is skipped instead of throwing.
            if (curLJMultiQCModel != null && curLJMultiQCModel.QCSetInfo != null
                && curLJMultiQCModel.QCSetInfo.BatchNo == e.Batch.BatchNo)
            {
                this.UpdateCurLJMultiQCModel();
            }

            if (curLJSingleGraphModel != null && curLJSingleGraphModel.QCSetInfo != null
                && curLJSingleGraphModel.QCSetInfo.BatchNo == e.Batch.BatchNo
                && this.needUpdateLJSingleGraphModel)
            {
                // Passes in the model's own point selection condition so the rebuilt graph keeps
                // the filter already in use.
                this.UpdateCurSingleGraphQCModel(curLJSingleGraphModel.PointSelectCondition);
            }

            // Either test is enough: a matching batch number, or a batch on the current instrument
            // whose channel covers the monthly model's channel.
            if (this.NeedHandleBatchEvent(e.Batch.BatchNo) || this.NeedRefreshMonthlyQCGraphModel(e.Batch.InstrumentInfo))
            {
                if (this.needUpdateLJMonthlyGraphModel)
                {
                    this.UpdateCurLJMonthlyGraphicModel(this.curLJMonthlyGraphModel.PointSelectCondition, this.curLJMonthlyGraphModel.DisplayInfo, this.curLJMonthlyGraphModel.CurQcChannelType);
                }
            }

            this.UpdateQcSetToken(e.Batch.InstrumentInfo.SerialNo);
        }


        /// <summary>
        /// Returns false if the monthly model, the current instrument or the batch's instrument
        /// info is null.
        /// </summary>
        bool NeedRefreshMonthlyQCGraphModel(QCInstrumentInfo batchInstrumentInfo)
        {
            if (curLJMonthlyGraphModel == null  || (null == currentIVDInfo) || (null == batchInstrumentInfo))
            {
                return false;
            }

            var serial = this.currentIVDInfo.SerialNo;
            var curQcChannelType = this.curLJMonthlyGraphModel.CurQcChannelType;
            var batchQcChannelType = batchInstrumentInfo.InstrumentQCChannelType;
            var batchSerial = batchInstrumentInfo.SerialNo;

            // Needs equal serials and a batch channel that contains every bit of the current
            // channel. Example: current 0b011 and batch 0b111 give 0b011, which matches, so true;
            // batch 0b001 gives 0b001, so false. A current channel of zero matches any batch.
            return serial.Equals(batchSerial) && (curQcChannelType & batchQcChannelType) == curQcChannelType;
        }

        /// <summary>
        /// Only lost-rule and parameter-unit configuration changes cause refreshes. The single
        /// graph and monthly model are rebuilt for either one; the multi model only for a unit
        /// change.
        /// </summary>
        void OnConfigUpdated(object sender, ConfigEventArgs e)
        {
            QCLostRuleConfig qcLostConfig = e.ConfigData as QCLostRuleConfig;
            CurrentParamUnitConfig paramUnitConfig = e.ConfigData as CurrentParamUnitConfig;
            // Both as-casts yield null when the config is of any other type, so unrelated
            // configuration changes are ignored.
            if (null == qcLostConfig && null == paramUnitConfig)
            {
                return;
            }

            if (curLJSingleGraphModel != null && curLJSingleGraphModel.QCSetInfo != null)
            {
                this.UpdateCurSingleGraphQCModel(curLJSingleGraphModel.PointSelectCondition);
            }

            if (curLJMonthlyGraphModel != null)
            {
                this.UpdateCurLJMonthlyGraphicModel(curLJMonthlyGraphModel.PointSelectCondition, curLJMonthlyGraphModel.DisplayInfo, curLJMonthlyGraphModel.CurQcChannelType);
            }

            if (curLJMultiQCModel != null && paramUnitConfig != null)
            {
                this.UpdateCurLJMultiQCModel();
            }
        }

        /// <summary>
        /// Same flow as OnBatchUpdated, except that neither needUpdate flag is checked and the
        /// monthly model refreshes only through NeedHandleBatchEvent, not the instrument/channel
        /// test.
        /// </summary>
        void OnBatchAdded(object sender, QCBatchRepositoryEventArgs<ILJQCBatch> e)
        {
            if (curLJMultiQCModel != null && curLJMultiQCModel.QCSetInfo != null
                && curLJMultiQCModel.QCSetInfo.BatchNo == e.Batch.BatchNo)
            {
                this.UpdateCurLJMultiQCModel();
            }

            if (curLJSingleGraphModel != null && curLJSingleGraphModel.QCSetInfo != null
                && curLJSingleGraphModel.QCSetInfo.BatchNo == e.Batch.BatchNo)
            {
                this.UpdateCurSingleGraphQCModel(curLJSingleGraphModel.PointSelectCondition);
            }

            if (this.NeedHandleBatchEvent(e.Batch.BatchNo))
            {
                // Rebuilds from the monthly model's own condition, display info and channel, so
                // the visible view stays the same.
                this.UpdateCurLJMonthlyGraphicModel(this.curLJMonthlyGraphModel.PointSelectCondition, this.curLJMonthlyGraphModel.DisplayInfo, this.curLJMonthlyGraphModel.CurQcChannelType);
            }

            this.UpdateQcSetToken(e.Batch.InstrumentInfo.SerialNo);
        }


        #endregion

        /// <summary>
        /// 获取质控失控规则设置信息
        /// </summary>
        private List<QCLostRuleType> GetQCLJLostRule()
        {
            // The result follows the enum's declaration order and keeps only rules set to true.
            // Every enum value must be a key in the dictionary, or the indexer throws
            // KeyNotFoundException.
            List<QCLostRuleType> ret = new List<QCLostRuleType>();
            Dictionary<QCLostRuleType, bool> dic = this.GetQcLostControl();
            foreach (QCLostRuleType rule in Enum.GetValues(typeof(QCLostRuleType)))
            {
                if (dic[rule])
                {
                    ret.Add(rule);
                }
            }
            return ret;
        }

        /// <summary>
        /// 检查与Model具有相同批次编号并处于使用中的仪器LJSET
        /// </summary>
        private ReasonResult CheckSameIDAndUsedModel(QCLJSetModel model, IAnalyzer analyzer)
        {
            // Result is true when the model is not usable, no clash is found, or the demotion
            // succeeds on both sides. If the analyzer fails, its own result is returned unchanged.
            // If the repository fails, Result is set false but the analyzer's reason is kept.
            ReasonResult ret = ReasonResult.Empty;
            ILJQCBatch updatedBatch = null;
            QCBatchRepositoryUpdateParts parts;
            if (model.Useable)
            {
                QCLJSetModel sameIDAndUsedModel = this.GetSameIDAndUsedModel(model);
                if (sameIDAndUsedModel != null)
                {
                    sameIDAndUsedModel.Useable = false;
                    // The analyzer receives the clashing set after FilterToInstrumentRefLimit, so
                    // A1c sets carry only display-parameter limits.
                    ret = analyzer.UpdateLJSet(QCHelper.ToQCLJSetData(FilterToInstrumentRefLimit(sameIDAndUsedModel)));
                    if (!ret.Result)
                    {
                        return ret;
                    }
                    // The stored batch is re-read by identifier and edited through
                    // BeginEdit/Unuse/EndEdit, which records model.InputPerson as the editor,
                    // before Update persists it.
                    updatedBatch = this.repository.Query(sameIDAndUsedModel.Identifier);
                    updatedBatch.BeginEdit();
                    updatedBatch.Unuse();
                    updatedBatch.EndEdit(model.InputPerson);
                    if (!this.repository.Update(updatedBatch, out parts))
                    {
                        ret.Result = false;
                        return ret;
                    }
                }
            }

            ret.Result = true;
            return ret;
        }
        /// <summary>
        /// 检查与Model具有相同样本ID并处于使用中的仪器LJSET
        /// </summary>
        private QCLJSetModel GetSameIDAndUsedModel(QCLJSetModel model)
        {
            // Returns null without querying when the sample ID is null or empty, and also when the
            // channel is not a single channel, which is logged.
            QCLJSetModel ret = null;
            if (!string.IsNullOrEmpty(model.QCUserIdentifier.SampleID))
            {
                InstrumentQCChannelType instrumentQCChannelType = model.QCInstrumentInfo.InstrumentQCChannelType;
                if (!QCChannelTypeConvertor.CheckIsInstrumentQCChannelTypeSingle(instrumentQCChannelType))
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.GetSameIDAndUsedModel:fail, instrumentQCChannelType is {0}.", instrumentQCChannelType);
                    return ret;
                }
                ARContainer<ILJQCBatch> batchs = null;

                if (instrumentQCChannelType == InstrumentQCChannelType.None
                    || instrumentQCChannelType == InstrumentQCChannelType.None)
                {
                    // This query form also filters by material level and sample mode; the second
                    // form matches only serial, channel, sample ID, in-use state and batch number.
                    batchs = this.repository.Query(model.QCInstrumentInfo.SerialNo,
                                                       model.QCInstrumentInfo.InstrumentQCChannelType,
                                                       model.QCMaterialInfo.Level,
                                                       model.QCCountInfo.SampleMode,
                                                       model.QCUserIdentifier.SampleID,
                                                       QCBatchState.InUse,
                                                       model.BatchNo);
                }
                else if (instrumentQCChannelType == InstrumentQCChannelType.None)
                {
                    batchs = this.repository.Query(model.QCInstrumentInfo.SerialNo,
                                                       model.QCInstrumentInfo.InstrumentQCChannelType,
                                                       model.QCUserIdentifier.SampleID,
                                                       QCBatchState.InUse,
                                                       model.BatchNo);
                }

                // batchs stays null when no branch runs. Only the first match is wrapped; a null
                // or empty container gives null.
                ret = batchs == null || batchs.Count <= 0 ? null : new QCLJSetModel(batchs[0]);
            }
            return ret;
        }

        /// <summary>
        /// unuse same qc level a1c batch.
        /// </summary>
        private ReasonResult EnsureA1cQCLevelUnique(QCLJSetModel model, IAnalyzer analyzer)
        {
            // Same two-step demotion as CheckSameIDAndUsedModel, but only for usable models on an
            // A1c channel, with the clash found by level. Each failure is logged before the result
            // is returned.
            ReasonResult result = ReasonResult.Empty;
            ILJQCBatch updatedBatch = null;
            QCBatchRepositoryUpdateParts parts;
            if (InstrumentQCChannelTypeHelper.IsA1cQCChannel(model.QCInstrumentInfo.InstrumentQCChannelType)
                && model.Useable)
            {
                QCLJSetModel sameIDAndUsedModel = this.GetA1cSameQcLevelUsedModel(model);
                if (sameIDAndUsedModel != null)
                {
                    sameIDAndUsedModel.Useable = false;
                    result = analyzer.UpdateLJSet(QCHelper.ToQCLJSetData(FilterToInstrumentRefLimit(sameIDAndUsedModel)));
                    if (!result.Result)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.EnsureA1cQCLevelUnique, analyzer update LJset failed. model is {0}, analyzer is {1}", model, analyzer);
                        return result;
                    }
                    updatedBatch = this.repository.Query(sameIDAndUsedModel.Identifier);
                    updatedBatch.BeginEdit();
                    updatedBatch.Unuse();
                    updatedBatch.EndEdit(model.InputPerson);
                    if (!this.repository.Update(updatedBatch, out parts))
                    {
                        result.Result = false;
                        GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.EnsureA1cQCLevelUnique, repository update LJset failed. model is {0}, batch is {1}", model, updatedBatch);
                        return result;
                    }
                }
            }

            result.Result = true;
            return result;
        }

        /// <summary>
        /// 获得与Model相同质控材料批号，质控水平并处于使用中的仪器LJSET
        /// </summary>
        private QCLJSetModel GetA1cSameQcLevelUsedModel(QCLJSetModel model)
        {
            // Unlike GetSameIDAndUsedModel, an empty sample ID is not checked for, and the query
            // always includes level and sample mode.
            InstrumentQCChannelType instrumentQCChannelType = model.QCInstrumentInfo.InstrumentQCChannelType;
            if (!QCChannelTypeConvertor.CheckIsInstrumentQCChannelTypeSingle(instrumentQCChannelType))
            {
                GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.GetA1cSameQCLevelUsedModel:fail, instrumentQCChannelType is {0}.", instrumentQCChannelType);
                return null;
            }
            ARContainer<ILJQCBatch> batchs = this.repository.Query(model.QCInstrumentInfo.SerialNo,
                                                                   model.QCInstrumentInfo.InstrumentQCChannelType,
                                                                   model.QCMaterialInfo.Level,
                                                                   model.QCCountInfo.SampleMode,
                                                                   model.QCUserIdentifier.SampleID,
                                                                   QCBatchState.InUse,
                                                                   model.BatchNo);

            return batchs == null || batchs.Count <= 0 ? null : new QCLJSetModel(batchs[0]);
        }

        /// <summary>
        /// 得到一个未使用的序列号
        /// </summary>
        private int GetNonUsedBatchNo(List<QCSetSummary> models)
        {
            // Returns the smallest number from 1 to MaxLJFileNO() that no summary uses, or 0 when
            // the maximum is below 1 or every number is taken. Example: maximum 5 and used 1, 2, 4
            // give 3; used 1 to 5 give 0.
            int maxNo = this.MaxLJFileNO();
            if (maxNo < 1)
            {
                return 0;
            }

            for (int i = 1; i <= maxNo; i++)
            {
                if (models.FirstOrDefault(p => p.BatchNo == i) == null)
                {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// Filters each list in place to entries whose name is in supportCRPReportParams, keeping
        /// their order. Dictionary keys remain even when a list ends up empty. Any null argument
        /// throws ArgumentNullException.
        /// </summary>
        private void FilterCRPReportParam(string[] supportCRPReportParams, Dictionary<CountChannelType, IList<QCParamRefLimit>> targetLimits, Dictionary<CountChannelType, IList<QCParamVariableRange>> targetRanges)
        {
            if (supportCRPReportParams == null)
            {
                throw new ArgumentNullException("supportCRPReportParams");
            }
            if (targetLimits == null)
            {
                throw new ArgumentNullException("targetLimits");
            }
            if (targetRanges == null)
            {
                throw new ArgumentNullException("targetRanges");
            }
            foreach (var item in targetLimits)
            {
                // The matches are copied out before Clear because Where is lazy; clearing first
                // would leave nothing to enumerate.
                var supportParams = new List<QCParamRefLimit>();
                supportParams.AddRange(item.Value.Where(p => supportCRPReportParams.Contains(p.ParamName)));
                item.Value.Clear();
                supportParams.ForEach((n) =>
                {
                    item.Value.Add(n);
                });
            }
            foreach (var item in targetRanges)
            {
                var supportParams = new List<QCParamVariableRange>();
                supportParams.AddRange(item.Value.Where(p => supportCRPReportParams.Contains(p.Name)));
                item.Value.Clear();
                supportParams.ForEach((n) =>
                {
                    item.Value.Add(n);
                });
            }
        }

        /// <summary>
        /// Returns the same instance for null input, a null QCInstrumentInfo or any non-A1c
        /// channel. For A1c it returns a clone whose RefLimits is a new dictionary, so the source's
        /// dictionary is not changed.
        /// </summary>
        private QCLJSetModel FilterToInstrumentRefLimit(QCLJSetModel srcModel)
        {
            if (srcModel == null)
            {
                return srcModel;
            }

            var qcInstrumentInfo = srcModel.QCInstrumentInfo;
            if (qcInstrumentInfo == null || !(InstrumentQCChannelTypeHelper.IsA1cQCChannel(qcInstrumentInfo.InstrumentQCChannelType)))
            {
                return srcModel;
            }

            var a1cDispalyParams = this.GetQCDisplayParamsInfo();
            List<string> dispalyParameters = a1cDispalyParams.GetQcDisplayParams(QCDisplayParamType.A1c);
            var result = (QCLJSetModel)srcModel.Clone();

            if (srcModel.RefLimits != null)
            {
                var refLimits = new Dictionary<CountChannelType, IList<QCParamRefLimit>>();
                foreach (var limits in srcModel.RefLimits)
                {
                    IList<QCParamRefLimit> destLimit;
                    if (limits.Value != null && limits.Value.Count > 0)
                    {
                        // Only non-empty lists are filtered; null or empty lists are carried over
                        // as they are. Example: limits for A, B and C with display parameters A
                        // and C give A and C.
                        var result1 = limits.Value.ToList().FindAll(p => dispalyParameters.Contains(p.ParamName));
                        destLimit = result1;
                    }
                    else
                    {
                        destLimit = limits.Value;
                    }
                    refLimits[limits.Key] = destLimit;
                }
                result.RefLimits = refLimits;
            }
            return result;
        }

        /// <summary>
        /// Applies only to BC75Crp-series instruments on the CRP channel that already have a "Crp"
        /// limit. Missing "HSCrp" and "ConCrp" limits are added to the list, converted from Crp's
        /// unit into the unit ivdunits gives for each. Existing entries are left as they are.
        /// </summary>
        private void Fit7500CRPMqiRefLimits(InstrumentType type, InstrumentQCChannelType instrumentQCChannelType, List<QCParamRefLimit> paramRefLimits, Dictionary<string, string> ivdunits)
        {
            if (paramRefLimits == null || ivdunits == null)
            {
                return;
            }

            if (InstrumentSerials.BC75CrpSerial.HasInstrument(type) && instrumentQCChannelType == InstrumentQCChannelType.CRP)
            {
                if (paramRefLimits.Any(p => p.ParamName == "Crp"))
                {
                    // When several "Crp" entries exist, the first one is the source of the derived
                    // limits.
                    QCParamRefLimit crpLimit = paramRefLimits.First(p => p.ParamName == "Crp");
                    if (!paramRefLimits.Any(p => p.ParamName == "HSCrp"))
                    {
                        QCParamRefLimit hscrpLimit = new QCParamRefLimit();
                        hscrpLimit.ParamName = "HSCrp";
                        hscrpLimit.RefValue = UnitConvertor.UnitConvert(ivdunits, "HSCrp", crpLimit.Unit, crpLimit.RefValue);
                        hscrpLimit.Limit = UnitConvertor.UnitConvert(ivdunits, "HSCrp", crpLimit.Unit, crpLimit.Limit);
                        // With no unit entry for the parameter, the added limit gets an empty
                        // unit.
                        hscrpLimit.Unit = ivdunits != null && ivdunits.ContainsKey("HSCrp") ? ivdunits["HSCrp"] : string.Empty;
                        paramRefLimits.Add(hscrpLimit);
                    }
                    if (!paramRefLimits.Any(p => p.ParamName == "ConCrp"))
                    {
                        QCParamRefLimit conCrpLimit = new QCParamRefLimit();
                        conCrpLimit.ParamName = "ConCrp";
                        conCrpLimit.RefValue = UnitConvertor.UnitConvert(ivdunits, "ConCrp", crpLimit.Unit, crpLimit.RefValue);
                        conCrpLimit.Limit = UnitConvertor.UnitConvert(ivdunits, "ConCrp", crpLimit.Unit, crpLimit.Limit);
                        conCrpLimit.Unit = ivdunits != null && ivdunits.ContainsKey("ConCrp") ? ivdunits["ConCrp"] : string.Empty;
                        paramRefLimits.Add(conCrpLimit);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the token from a fixed prefix and the local time down to four fractional-second
        /// digits, so each call after a change marks a new state for the instrument.
        /// </summary>
        private string CreateNewQcSetToken()
        {
            DateTime dt = DateTime.Now;
            return @"QCSETTOKEN_" + dt.ToString("yyyy-MM-dd HH:mm:ss.ffff");
        }

        /// <summary>
        /// Adds a token for a new serial or overwrites the old one; tokens of other instruments are
        /// left alone. The new value is logged.
        /// </summary>
        private void UpdateQcSetToken(string instrumentSerialNo)
        {
            //某些情况下，写LJBatch没有指定InstrumentSerialNo，不需要更新token
            if (string.IsNullOrEmpty(instrumentSerialNo))
            {
                return;
            }

            //不包含，则新增
            if (!qcSetTokens.ContainsKey(instrumentSerialNo))
            {
                qcSetTokens.Add(instrumentSerialNo, CreateNewQcSetToken());
            }
            //否则更新token
            else
            {
                qcSetTokens[instrumentSerialNo] = CreateNewQcSetToken();
            }

            GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.UpdateQcSetToken:instrumentSerial={0},{1}", instrumentSerialNo, qcSetTokens[instrumentSerialNo]);
        }

        /// <summary>
        /// Returns the file's bytes, or null when the file does not exist or an IO, argument,
        /// access or not-supported exception occurs; those exceptions are logged. Other exceptions
        /// propagate to the caller.
        /// </summary>
        private static byte[] GetBytesFromFile(string fileName)
        {
            try
            {
                if (System.IO.File.Exists(fileName))
                {
                    return System.IO.File.ReadAllBytes(fileName);
                }
            }
            catch (System.IO.IOException ioEx)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ioEx);
            }
            catch (ArgumentException argEx)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(argEx);
            }
            catch (UnauthorizedAccessException uaEx)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(uaEx);
            }
            catch (NotSupportedException nsEx)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(nsEx);
            }
            return null;
        }

        /// <summary>
        /// Looks up the batch from currentIVDInfo and currentBatchNo, not from any event's batch.
        /// If the batch is missing, an empty model for that number is stored instead. With no
        /// current instrument, the existing model is left unchanged.
        /// </summary>
        void UpdateCurSingleGraphQCModel(QCPointSelectCondition pointSelectCondition)
        {
            if (currentIVDInfo == null)
            {
                return;
            }

            ILJQCBatch currentIVDBatch = (ILJQCBatch)ApplicationsHelper.QueryQCBatch(QCType.LJ, currentIVDInfo.SerialNo, currentIVDInfo.InstrumentQCChannelType, currentBatchNo);
            curLJSingleGraphModel = null == currentIVDBatch ? CreateEmptyLJSingleGraphQCBatchModel(currentBatchNo) : CreateLJSingleGraphQCBatchModel(currentIVDBatch, pointSelectCondition);
        }
    }
}
