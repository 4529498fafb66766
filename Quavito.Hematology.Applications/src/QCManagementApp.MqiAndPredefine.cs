/*
 * Handles quality-control work for the current instrument. It reads MQI file bytes into an LJ set
 * model and parses lot numbers. It copies an LJ set to other instruments, reports per-instrument
 * failures, and reads or writes predefined values on the current LJ batch. It also reads and
 * writes the limit-magnify and display-parameter config, and builds XB set models. The batch
 * methods depend on the shared fields currentIVDInfo, curLJMultiQCModel and currentBatchNo being
 * set first, and return false or null when the first two are null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.Logger;
using CsharpMqiMciParser;
using System.IO;

namespace Quavito.Hematology.Applications
{
    internal partial class QCManagementApp : ServiceProviderBase, IQCManagementApp
    {
        #region IQCManagementApp

        #region 读取MQI文件
        /// <summary>
        /// Null bytes throw. A channel type that is not single returns a default result with no
        /// state set, and an unsupported instrument type returns NotSupportedReadMqiMachine. If one
        /// of the four caught exception types occurs, the method returns null instead of a result,
        /// so callers must handle both null and State.
        /// </summary>
        public ReadMqiFileResultInfo ReadMqiFile(byte[] bytes, InstrumentType type, InstrumentQCChannelType instrumentQCChannelType)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException("bytes");
            }

            if (!QCChannelTypeConvertor.CheckIsInstrumentQCChannelTypeSingle(instrumentQCChannelType))
            {
                GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.ReadMqiFile:fail, checkQCChannelType is {0}.", instrumentQCChannelType);
                return new ReadMqiFileResultInfo();
            }

            ReadMqiFileResultInfo result = new ReadMqiFileResultInfo();
            if (!InstrumentSerials.SupportReadingMqi(type))
            {
                result.State = ResultState.NotSupportedReadMqiMachine;
                return result;
            }

            try
            {
                // The parser takes a file path, so the bytes are first written to a cache file;
                // the GUID name keeps concurrent reads from writing to the same file.
                string fileName = Path.Combine(Context.FileCacheDir, GuidCreator.NewGuid().ToString() + ".mqi");
                using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    fs.Write(bytes, 0, bytes.Length);
                }
                MqiMciContent? mqiConent = MqiParser.GetMqiInfo(fileName);
                // The temporary file is deleted right after parsing, before the content checks, so
                // the early returns below leave no cache file behind.
                FileSystemOperator.DeleteFile(fileName);
                if (!mqiConent.HasValue)
                {
                    result.State = ResultState.NullMqiFile;
                    return result;
                }
                // Picks the content for the given instrument type; no value means the file carries
                // no data for this machine, reported as NotMatchMachine.
                MachineContent? bloodRoutineInfo = MqiParser.GetBloodRoutineMqiContent(mqiConent.Value, type);
                if (!bloodRoutineInfo.HasValue)
                {
                    result.State = ResultState.NotMatchMachine;
                    return result;
                }

                // Starts from the Empty model, fills it, and marks IsEmpty false only once the
                // limits are in place.
                QCLJSetModel model = QCLJSetModel.Empty;
                model.QCMaterialInfo = MqiParser.GetQCMaterialInfo(mqiConent.Value);

                Dictionary<CountChannelType, IList<QCParamRefLimit>> dictRefLimit =
                    new Dictionary<CountChannelType, IList<QCParamRefLimit>>();

                // The parser receives the current unit of each parameter together with the machine
                // content when it builds the reference limits.
                Dictionary<string, string> paramNameWithUnit = ParamService.Instance.GetCurrentAllParamsUnit();

                List<QCParamRefLimit> refLimits = MqiParser.GetRefLimis(bloodRoutineInfo.Value, paramNameWithUnit);
                // The list is passed before it is stored, so any change that call makes to it ends
                // up in the returned model.
                Fit7500CRPMqiRefLimits(type, instrumentQCChannelType, refLimits, paramNameWithUnit);

                // All limits read from the file are stored under the single Default count channel.
                dictRefLimit.Add(CountChannelType.Default, refLimits);

                model.RefLimits = dictRefLimit;
                model.IsEmpty = false;
                result.Model = model;

                result.State = ResultState.Success;
                return result;
            }
            catch (IOException excp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(excp);
            }
            catch (System.ArgumentException excp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(excp);
            }
            catch (UnauthorizedAccessException excp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(excp);
            }
            catch (NotSupportedException excp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(excp);
            }
            // Reached only after one of the exceptions above was caught and logged.
            return null;
        }
        #endregion 读取MQI文件

        #region 解析PE条码
        /// <summary>
        /// 如果解析失败或者没有找到相应的Vendor则返回null，否则返回解析之后的ParserResultInfo。
        /// 如果出现了严重异常则将异常抛出
        /// </summary>
        /// <param name="strLotNo"></param>
        /// <returns></returns>
        public QCLotNoParserResultInfo ParserQCLotNo(string strLotNo)
        {
            QCLotNoParserResultInfo result = null;
            try
            {
                if (string.IsNullOrEmpty(strLotNo))
                {
                    return result;
                }

                // Uses the type, serial number and query channel type of currentIVDInfo; if
                // currentIVDInfo is null the resulting exception goes through the same
                // log-and-maybe-rethrow path below.
                result = QCLotNoParser.Instance.ParserQCLotNo(strLotNo, currentIVDInfo.InstrumentType, currentIVDInfo.SerialNo,
                                                        QCChannelTypeConvertor.GetQCChannelTypeOnlyQuery(currentIVDInfo));
            }
            catch (Exception excp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(excp);
                if (ExceptionHelper.IsCritialException(excp))
                {
                    // A bare throw rethrows the original exception with its stack trace.
                    throw;
                }
            }
            return result;
        }
        #endregion 解析PE条码

        #region go
        #region 拷贝质控set
        /// <summary>
        /// Returns the serial numbers of target instruments that could not take the set; targets
        /// that took it are not listed. In exhibit mode nothing is copied and the list is empty.
        /// </summary>
        public List<string> CopySet(QCLJSetModel model, List<QCDetailInstrumentInfo> list)
        {
            if (ServerMode.Instance.IsExhibitMode)
            {
                return new List<string>();
            }
            List<string> failures = new List<string>();
            foreach (QCDetailInstrumentInfo info in list)
            {
                string sn = info.SerialNo;

                //检查当前仪器的质控通道
                InstrumentQCChannelType instrumentQCChannelType = model.QCInstrumentInfo.InstrumentQCChannelType;
                // The channel type comes from the model, not from info, so this check gives the
                // same answer for every target; when it fails, every target is skipped without
                // being added to failures.
                if (!QCChannelTypeConvertor.CheckIsInstrumentQCChannelTypeSingle(instrumentQCChannelType))
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCManagementApp.CopySet:fail, instrumentQCChannelType is {0}.", instrumentQCChannelType);
                    continue;
                }

                //拿到此质控通道的质控batchs
                List<QCSetSummary> summaries = LJQCBatchesQuerier.Instance.QuerySetSummaries(sn, QCChannelTypeConvertor.GetQCChannelTypeOnlyQuery(info));
                //查询已存在pre-defined批次
                QCSetSummary summary = summaries.FirstOrDefault( q =>
                    q.QCMaterialInfo.LotNo == model.QCMaterialInfo.LotNo
                    && q.QCMaterialInfo.Level == model.QCMaterialInfo.Level
                    && q.QCInstrumentInfo.InstrumentQCChannelType == instrumentQCChannelType);
                // A summary with the same lot, level and channel type is reused as the target
                // slot, but if its CurrentNo is positive the target counts as already defined and
                // fails.
                bool hasDefinedBatch = summary != null && summary.CurrentNo > 0;

                // Counts every summary the query returned against the channel's maximum. Example:
                // maximum 3, three summaries and no matching one gives a failure, while a matching
                // summary can still be reused.
                bool isMoreThanMaximum = summaries.Count >= InstrumentQCChannelTypeHelper.GetLJQcMaxFileNumber(instrumentQCChannelType);
                bool isSameBatch = false;
                QCDetailInstrumentInfo detailInstr
                    = GetLatestQCInstrumentInfo(sn, instrumentQCChannelType);
                if (detailInstr == null)
                {
                    failures.Add(sn);
                    continue;
                }
                //已存在质控品的批次
                List<QCSetSummary> currentSeries = summaries.Where(s => s.QCInstrumentInfo.InstrumentQCChannelType == instrumentQCChannelType).ToList();
                // For BodyFluid and BloodRoutine, a conflict exists when a summary of the same
                // channel type has the model's SampleID at a different level, or any other summary
                // has the same SampleID. Example: the model has SampleID "A" at level 2 and an
                // existing same-channel summary has "A" at level 1, so the target fails. An empty
                // SampleID never conflicts.
                if (instrumentQCChannelType == InstrumentQCChannelType.BodyFluid
                    || instrumentQCChannelType == InstrumentQCChannelType.BloodRoutine)
                { 
                    //判断是否相同批次
                    isSameBatch = currentSeries.FirstOrDefault(q =>
                        !string.IsNullOrEmpty(model.QCUserIdentifier.SampleID) &&
                        (q.QCUserIdentifier.SampleID == model.QCUserIdentifier.SampleID && q.QCMaterialInfo.Level != model.QCMaterialInfo.Level)) != null
                        ||  summaries.Except(currentSeries).FirstOrDefault(q =>
                        !string.IsNullOrEmpty(model.QCUserIdentifier.SampleID) &&
                        q.QCUserIdentifier.SampleID == model.QCUserIdentifier.SampleID) != null;
                }
                // Fails the target for an already defined batch, for a full channel with no slot
                // to reuse, or for a SampleID conflict.
                if (hasDefinedBatch || (isMoreThanMaximum && summary == null) || isSameBatch)
                {
                    failures.Add(sn);
                    continue;
                }
                // Per-target changes below are made through this clone, so each target gets its
                // own serial number, batch number and modes.
                QCLJSetModel copyModel = (QCLJSetModel)model.Clone();

                // For a CRP set in CRP analyze mode, the channels are replaced by those the target
                // type supports. The report parameters are then filtered, and limits and ranges
                // are fitted to those channels; the channels must be set first because the later
                // calls read them.
                if (InstrumentQCChannelType.CRP == copyModel.QCInstrumentInfo.InstrumentQCChannelType
                    && copyModel.QCCountInfo.AnalyzeMode == "CRP")
                {
                    copyModel.Channels = InstrumentService.Instance.GetCRPSerialSupportQCCountChannel(info.InstrumentType);
                    string[] crpSupportCRPParams = InstrumentService.Instance.GetCRPSerialSupportCRPReportParams(info.InstrumentType);
                    FilterCRPReportParam(crpSupportCRPParams, copyModel.RefLimits, copyModel.ParamRanges);
                    QCOperateService.Instance.FitChannelsResult(copyModel.Channels, copyModel.RefLimits, copyModel.ParamRanges);
                }
                
                //访问仪器模式
                QCDetailInstrumentInfo snQCDetailInstrumentInfo = GetLatestQCInstrumentInfo(model.QCInstrumentInfo.SerialNo, model.QCInstrumentInfo.InstrumentQCChannelType);

                // Only when the source instrument's type differs from the target's are the analyze
                // and count modes checked against what the target type supports. If the source
                // info is not found, no check is done.
                if (snQCDetailInstrumentInfo != null && snQCDetailInstrumentInfo.InstrumentType != detailInstr.InstrumentType)
                {
                    //模式校验
                    if (!InstrumentService.Instance.GetLJQcAnalyseModes(detailInstr.InstrumentType, instrumentQCChannelType).Contains(copyModel.QCCountInfo.AnalyzeMode))
                    {
                        // An analyze mode that the target does not support falls back to "CD".
                        copyModel.QCCountInfo.AnalyzeMode = "CD";
                    }

                    // Flattens the supported sample-mode to blood-mode map into pairs so the
                    // model's combination can be checked in one lookup.
                    List<KeyValuePair<SampleMode, BloodMode>> qcCountModes = new List<KeyValuePair<SampleMode, BloodMode>>();
                    Dictionary<SampleMode, List<BloodMode>> supportQCCountModes
                        = InstrumentService.Instance.GetLJQcCountModes(detailInstr.InstrumentType, instrumentQCChannelType);
                    foreach (SampleMode sampleMode in supportQCCountModes.Keys)
                    {
                        foreach (BloodMode bloodMode in supportQCCountModes[sampleMode])
                        {
                            qcCountModes.Add(new KeyValuePair<SampleMode, BloodMode>(sampleMode, bloodMode));
                        }
                    }

                    if (!qcCountModes.Any(p => p.Key == copyModel.QCCountInfo.SampleMode && p.Value == copyModel.QCCountInfo.BloodMode))
                    {
                        // An unsupported combination falls back to Close with Prediluent for
                        // BloodRoutine, and to Manual with WholeBlood for other channel types.
                        copyModel.QCCountInfo.SampleMode = instrumentQCChannelType == InstrumentQCChannelType.BloodRoutine ? SampleMode.Close : SampleMode.Manual;
                        copyModel.QCCountInfo.BloodMode = instrumentQCChannelType == InstrumentQCChannelType.BloodRoutine ? BloodMode.Prediluent : BloodMode.WholeBlood;
                    }
                }

                // When a matching summary is reused, its LisID, Identifier, Useable flag and
                // BatchNo carry over. A new set gets an empty LisID, a null Identifier, Useable
                // true and an unused batch number.
                copyModel.QCUserIdentifier.LisID = summary == null ? string.Empty : summary.QCUserIdentifier.LisID;
                copyModel.QCInstrumentInfo.SerialNo = sn;
                UserInfo user = Context.GetsCurrentLoginUserInfo();
                copyModel.InputPerson = user == null ? string.Empty : user.Signature;
                copyModel.Identifier = summary == null ? null : summary.Identifier;
                copyModel.Useable = summary == null ? true : summary.Useable;
                
                //检查有效期
                if (copyModel.Useable && OutOfControlService.Instance.IsExpiry(copyModel.QCMaterialInfo.ValidDate))
                {
                    // Only a usable set is checked for an expired material valid date, so a reused
                    // summary marked unusable is copied even when expired.
                    failures.Add(sn);
                    continue;
                }

                // A new set takes a batch number not used by any of the queried summaries.
                copyModel.BatchNo = summary == null ? GetNonUsedBatchNo(summaries) : summary.BatchNo;
                // A false Result from the save marks the target as failed; the loop continues with
                // the next instrument.
                if (!UpdateLJSet(copyModel).Result)
                {
                    failures.Add(sn);
                    continue;
                }
            }
            // Failures are listed in the order of the input list.
            return failures;
        }
        #endregion 拷贝质控set
        /// <summary>
        /// A null map throws. A missing current model, instrument info, or batch with channels
        /// returns false. A key with no matching channel makes the result false, but the remaining
        /// keys are still applied.
        /// </summary>
        public bool SetPredefineValue(Dictionary<CountChannelType, IList<QCParamVariableRange>> predefineValues)
        {
            if (predefineValues == null)
            {
                throw new ArgumentNullException("predefineValues");
            }

            if (curLJMultiQCModel == null)
            {
                return false;
            }

            if (currentIVDInfo == null)
            {
                return false;
            }

            ILJQCBatch batch = (ILJQCBatch)ApplicationsHelper.QueryQCBatch(
                                                                QCType.LJ,
                                                                currentIVDInfo.SerialNo,
                                                                currentIVDInfo.InstrumentQCChannelType,
                                                                currentBatchNo);

            if (batch == null
               || batch.Channels == null
               || 0 >= batch.Channels.Count)
            {
                return false;
            }

            // isBatchUpdated starts true so that the failure log shows only the outcome of a save
            // that actually ran.
            bool isSucceed = true;
            bool isBatchUpdated = true;
            bool isSetPredefineValueSucceed = false;
            try
            {
                foreach (KeyValuePair<CountChannelType, IList<QCParamVariableRange>> kvp in predefineValues)
                {
                    IQCChannel channel = batch.Channels.Find(
                                                        delegate(IQCChannel item)
                                                        {
                                                            return item.Type == kvp.Key;
                                                        });
                    if (channel != null)
                    {
                        isSucceed &= batch.SetPredefineValue(channel, kvp.Value);
                    }
                    else
                    {
                        isSucceed = false;
                        GenericLogger<TraceLogger>.RecordInfo(string.Format("QCManagementApp.SetPredefineValue: cannot find channel {0}", kvp.Key));
                    }
                }

                // The batch is saved even when some channels failed, so the values that were set
                // are kept; the method returns true only when every channel was set and the save
                // succeeded.
                isBatchUpdated = ApplicationsHelper.UpdateQCBatch(batch);

                isSetPredefineValueSucceed = isSucceed && isBatchUpdated;
            }
            finally
            {
                // Also runs when an exception escapes the loop or the save, so the failure is
                // logged before the exception propagates.
                if (!isSetPredefineValueSucceed)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        string.Format("QCManagementApp.SetPredefineValue failed: setPredefineRes is {0}, updateDbRes is {1}, isSuccess is {2}",
                                      isSucceed,
                                      isBatchUpdated,
                                      isSetPredefineValueSucceed));
                }
            }
            return isSetPredefineValueSucceed;
        }

        /// <summary>
        /// Returns null under the same conditions on which SetPredefineValue returns false;
        /// otherwise returns one entry per channel type, computed with the given limit magnify.
        /// </summary>
        public Dictionary<CountChannelType, IList<QCParamVariableRange>> GetPredefineValue(QCLimitMagnify limitMagnify)
        {
            if (curLJMultiQCModel == null)
            {
                return null;
            }

            if (currentIVDInfo == null)
            {
                return null;
            }

            ILJQCBatch batch = (ILJQCBatch)ApplicationsHelper.QueryQCBatch(
                                                                QCType.LJ,
                                                                currentIVDInfo.SerialNo,
                                                                currentIVDInfo.InstrumentQCChannelType,
                                                                currentBatchNo);

            if (batch == null
               || batch.Channels == null
               || 0 >= batch.Channels.Count)
            {
                return null;
            }
            Dictionary<CountChannelType, IList<QCParamVariableRange>> predefineValues =
                        new Dictionary<CountChannelType, IList<QCParamVariableRange>>();
            foreach (IQCChannel channel in batch.Channels)
            {
                // The indexer overwrites, so if two channels share a type, the later one wins.
                predefineValues[channel.Type] = (IList<QCParamVariableRange>)channel.GetPredefineRefLimits(limitMagnify);
            }
            return predefineValues;
        }

        public QCLimitMagnify GetQCLimitMagnify()
        {
            QCLimitMagnifyConfig config = ConfigProvider.ReadConfig<QCLimitMagnifyConfig>();
            return config.LimitMagnify;
        }

        /// <summary>
        /// Writes the config only when the value changes; an unchanged value returns true without a
        /// write.
        /// </summary>
        public bool SetQCLimitMagnify(QCLimitMagnify limitMagnify)
        {
            QCLimitMagnifyConfig config = ConfigProvider.ReadConfig<QCLimitMagnifyConfig>();
            if (config.LimitMagnify != limitMagnify)
            {
                config.LimitMagnify = limitMagnify;
                if (!config.UpdateConfig(false))
                {
                    return false;
                }
            }
            return true;
        }

        public QCDisplayParamsInfo GetQCDisplayParamsInfo()
        {
            QCParametersDisplayConfig config = ConfigProvider.ReadConfig<QCParametersDisplayConfig>();
            return config.DisplayParamsInfo;
        }

        public QCDisplayParamsInfo GetDefaultQCDisplayParamsInfo()
        {
            QCParametersDisplayConfig config = ConfigProvider.ReadConfig<QCParametersDisplayConfig>();
            return config.DefaultDisplayParamsInfo;
        }

        /// <summary>
        /// A null info returns false. After a successful save, a user log event lists each display
        /// type whose parameter list changed.
        /// </summary>
        public bool SetQCDisplayParamsInfo(QCDisplayParamsInfo info)
        {
            if (info == null)
            {
                return false;
            }

            QCParametersDisplayConfig config = ConfigProvider.ReadConfig<QCParametersDisplayConfig>();
            QCDisplayParamsInfo oldValue = new QCDisplayParamsInfo(config.DisplayParamsInfo.QCDisplayParams);
            config.Modify = true;
            config.DisplayParamsInfo = info;
            if (!config.UpdateConfig(false))
            {
                return false;
            }

            StringBuilder paramSetInfoBuilder = new StringBuilder();
            foreach (KeyValuePair<QCDisplayParamType, List<string>> pair in oldValue.QCDisplayParams)
            {
                // Only types present in both old and new values are compared, with order counted.
                // Each changed type adds a line like "Name[P1, P2]" showing the new localized
                // names. If nothing changed, the event is still recorded with an empty detail.
                if (info.QCDisplayParams.ContainsKey(pair.Key)
                    && !CollectionAdditory.OrderedEquals(pair.Value, info.QCDisplayParams[pair.Key]))
                {
                    paramSetInfoBuilder.AppendFormat("{0}[{1}]",
                        ResManager.GetStrOrId(QCParamDisplaySetTypeHelper.GetDisplayIDS(pair.Key)),
                        string.Join(", ", info.QCDisplayParams[pair.Key].Select(p => ResManager.GetStrOrId(ParaNameWords.GetParamIdsExtension(p)))));
                    paramSetInfoBuilder.AppendLine();
                }
            }
            UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(context), LogType.OtherLog,
                ResManager.GetStrOrId("IDS_QC"),
                string.Format("{0}: {1}", ResManager.GetStrOrId("IDS_QC_PARAM_SET"), paramSetInfoBuilder.ToString().TrimEnd()),
                LogHelper.GetAccessLevel(context));

            return true;
        }
        #endregion

        #region 重构XB质控

        /// <summary>
        /// Returns a fresh default XB set model without reading any stored batch.
        /// </summary>
        public QCXBSetModel QueryXBDefaultSet()
        {
            return QCXBSetModel.CreateDefault();
        }

        /// <summary>
        /// Builds the model from the first XB batch stored for the current instrument; returns null
        /// when there is no current instrument, no batch, or the first entry is null.
        /// </summary>
        public QCXBSetModel QueryXBSet()
        {
            QCXBSetModel result = null;
            if (currentIVDInfo != null)
            {
                ARContainer<IXBQCBatch> batchlist = repsXB.QueryByInstrument(currentIVDInfo.SerialNo);
                if (batchlist != null && batchlist.Count > 0)
                {
                    IXBQCBatch batch = batchlist[0];
                    if (batch != null)
                    {
                        result = new QCXBSetModel(batch);
                    }
                }
            }
            return result;
        }

        #endregion

        #endregion
    }
}
