/*
 * Application-layer helpers that use repositories from RepositoryFactory and service singletons to
 * query, update, delete and transmit samples, specialists, LIS settings, consistency samples and
 * groups, and QC batches. Most methods share one shape: locals declared before a try block, guard
 * clauses that return false or null, one repository or service call, and a finally block that
 * writes a TraceLogger info entry while an isSuccess flag is still false. Because of that shape,
 * both early returns and exceptions raised before the flag is set get logged. QC batch calls are
 * routed through qctypeDescriptions: QueryQCBatch picks an entry by QCType, UpdateQCBatch picks
 * the first entry whose MatchTypeFunc accepts the batch, and the private LJ and XB methods each
 * talk to their own repository. DirectTransmitAfterDelSamplePrompt resolves a prompt to a stored
 * sample and hands it to DirectTransmitSample.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using System.Linq.Expressions;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 为应用层提供帮助的类
    /// </summary>
    internal static partial class ApplicationsHelper
    {
        /// <summary>
        /// 检查并校正当前电子签名的有效性
        /// </summary>
        public static void CheckAndCorrectSpecialisSignature()
        {
            // The auditor name comes from AutoAuditConfig and is turned into a user by QueryUser
            // before the signature service checks it. Whatever QueryUser returns is passed on
            // unchanged, including a null.
            IUser auditor = QueryUser(AutoAuditConfig.GetAuditor());
            ActiveSpecialistService.Instance.CheckAndCorrectSignature(auditor);
        }

        /// <summary>
        /// 根据指定的专家信息更新专家
        /// </summary>
        /// <param name="specialist">专家信息</param>
        /// <returns>执行结果（true or false）</returns>
        public static bool Update(ISpecialist specialist)
        {
            ISpecialistRepository reps = null;
            bool updateRes = false, isSuccess = false;

            try
            {
                // reps is assigned before the combined null check, so the failure entry in finally
                // shows whether the repository or the specialist was the missing value. Either one
                // being null returns false.
                reps = RepositoryFactory.GetRepository(typeof(ISpecialist)) as ISpecialistRepository;
                if (reps == null || specialist == null)
                {
                    return false;
                }

                updateRes = reps.Update(specialist);
                // isSuccess mirrors the repository result. A false update is therefore logged in
                // finally, the same as a missing repository or an exception thrown by Update.
                isSuccess = updateRes;
                return isSuccess;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "ApplicationsHelper.UpdateSpecialist:fail, specialist is {0}, reps is {1}, updateRes is {2}.",
                    specialist, reps, updateRes);
            }
        }

        /// <summary>
        /// 根据指定的单位信息转换为方案选项
        /// </summary>
        /// <param name="currentUnits">单位信息</param>
        /// <returns>方案选项</returns>
        public static RunRuleOptions GetRunRuleOptions(CurrentParamUnitConfig currentUnits)
        {
            VisitConfig visitCfg = null;
            RuleOptionsConfig ruleOptionsCfg = null;
            bool isSuccess = false;

            try
            {
                // Each call asks ConfigProvider for both configs. If either config or currentUnits
                // is null, null is returned and all three values are logged.
                visitCfg = ConfigProvider.New<VisitConfig>();
                ruleOptionsCfg = ConfigProvider.New<RuleOptionsConfig>();
                if (currentUnits == null || visitCfg == null || ruleOptionsCfg == null)
                {
                    return null;
                }

                // The flag is set before the options object is built. From here on the finally
                // block writes no entry, even if building the object throws.
                isSuccess = true;
                // FirstVisitThreshold takes VisitConfig.HistoryRange, FirstTimeHitRange comes from
                // RuleOptionsConfig.Options, and currentUnits is stored exactly as given.
                return new RunRuleOptions()
                {
                    FirstVisitThreshold = visitCfg.HistoryRange,
                    FirstTimeHitRange = ruleOptionsCfg.Options.FirstTimeHitRange,
                    CurrentUnits = currentUnits
                };
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "ApplicationsHelper.GetRunRuleOptions:fail, currentUnits is {0}, visitCfg is {1}, ruleOptionsCfg is {2}.",
                    currentUnits, visitCfg, ruleOptionsCfg);
            }
        }

        /// <summary>
        /// 直接转发指定的样本
        /// </summary>
        /// <param name="sample">样本</param>
        /// <param name="tests">要转发的项目</param>
        /// <returns>执行结果（true or false）</returns>
        public static bool DirectTransmitSample(ISample sample, List<ITest> tests, TransmitReason transmitReason = TransmitReason.Default)
        {
            ILis lis = null;
            bool transmitRes = false, isSuccess = false;

            try
            {
                // Sending goes to whichever LIS LisActivateService currently reports as active.
                // With none active, nothing is sent, false is returned and the failure is logged.
                lis = LisActivateService.Instance.ActiveLis;
                if (sample == null || lis == null || tests == null)
                {
                    return false;
                }

                // The sample's LisQueryFail prompt, looked up by the sample identifier through
                // QuerySamplePrompt, is passed to DirectTransmit together with the tests and the
                // reason. The first argument is passed as null.
                transmitRes = SampleOperateService.Instance.DirectTransmit(null, sample, lis, tests,
                    QuerySamplePrompt(sample.Identifier, PromptType.LisQueryFail), transmitReason);
                isSuccess = transmitRes;

                return isSuccess;
            }
            finally
            {
                // This uses an explicit check instead of RecordInfoIf, with the same effect: an
                // entry is written only when the transmit did not return true or a guard stopped
                // it.
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ApplicationsHelper.DirectTransmitSample:fail, sample is {0}, lis is {1}, transmitRes is {2}, isSuccess is {3}.",
                        sample, lis, transmitRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// 直接转发指定的样本
        /// </summary>
        /// <param name="samplePrompt">样本提示</param>
        /// <returns>执行结果（true or false）</returns>
        public static bool DirectTransmitAfterDelSamplePrompt(IPrompt samplePrompt)
        {
            // Only LisQueryFail prompts whose Info carries a non-empty sample identifier are
            // handled. Any other prompt returns false before the repository is touched, and
            // nothing is logged.
            if (samplePrompt == null
                || samplePrompt.PromptType != PromptType.LisQueryFail
                || samplePrompt.Info == null
                || string.IsNullOrEmpty(samplePrompt.Info.SampleIdentify))
            {
                return false;
            }

            ISampleRepository sampleRep = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
            if (sampleRep == null)
            {
                return false;
            }
            // The sample is loaded from the repository by the prompt's identifier rather than
            // taken from the prompt itself. An identifier with no stored sample returns false.
            ISample sample = sampleRep.Query(samplePrompt.Info.SampleIdentify);
            if (sample == null)
            {
                return false;
            }

            ServerTransmitConfig config = ConfigProvider.ReadConfig<ServerTransmitConfig>();
            // ServerTransmitConfig, the prompt and the loaded sample decide which tests are sent.
            // A null list gives false. A non-null list, even an empty one, goes to
            // DirectTransmitSample, and its result is returned.
            List<ITest> tests = SampleOperateService.Instance.GetDirectTransmittingTestsAfterDeletePrompt(config, samplePrompt, sample);
            if (tests != null)
            {
                return DirectTransmitSample(sample, tests, TransmitReason.Default);
            }

            return false;
        }

        /// <summary>
        /// 修正Lis参数
        /// </summary>
        public static void CorrecteLisParameters(Parameters parameters)
        {
            if (null == parameters)
            {
                return;
            }

            // Names are compared with ==, so the match is exact and case-sensitive. If a name
            // appears more than once, FirstOrDefault takes the first entry with it.
            ParamObject roundWbcParam = parameters.FirstOrDefault(p => p.Name == "Wbc");
            ParamObject correctedWbcParam = parameters.FirstOrDefault(p => p.Name == "WBCCorrected");
            // WBCCorrected is rebuilt only when Wbc exists. With both present, the old
            // WBCCorrected is replaced by a copy of Wbc. With only WBCCorrected present, it is
            // left as is. With neither, nothing changes.
            if (roundWbcParam != null)
            {
                if (correctedWbcParam != null)
                {
                    // Removing the old entry first leaves exactly one WBCCorrected after the Add
                    // below, assuming only one existed before.
                    parameters.Remove(correctedWbcParam);
                }

                // The copy is renamed, not Wbc itself, so the list ends up with both Wbc and
                // WBCCorrected holding the same data, and the new entry is last.
                correctedWbcParam = (ParamObject)roundWbcParam.Clone();
                correctedWbcParam.Name = "WBCCorrected";
                parameters.Add(correctedWbcParam);
            }
        }

        /// <summary>
        /// 根据指定的Lis信息更新Lis
        /// </summary>
        /// <param name="lis">Lis信息</param>
        /// <returns>执行结果（true or false）</returns>
        public static bool Update(ILis lis)
        {
            ILisRepository reps = null;
            bool updateRes = false, isSuccess = false;

            try
            {
                // Here lis is checked before the repository is fetched. A null lis therefore
                // returns false with reps still null in the logged entry.
                if (lis == null)
                {
                    return false;
                }
                reps = RepositoryFactory.GetRepository(typeof(ILis)) as ILisRepository;
                if (reps == null)
                {
                    return false;
                }

                updateRes = reps.Update(lis);
                isSuccess = updateRes;
                return isSuccess;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "ApplicationsHelper.Update:fail, lis is {0}, reps is {1}, updateRes is {2}, isSuccess is {3}.",
                    lis, reps, updateRes, isSuccess);
            }
        }

        /// <summary>
        /// 是否是Lis的QC直接转发
        /// </summary>
        /// <param name="sampleID">qc样本ID</param>
        /// <returns>执行结果（true or false）</returns>
        public static bool IsDirectTransmitQCSample(string sampleID)
        {
            ILis lis = null;
            bool isSuccess = false;

            try
            {
                // The answer comes from the active LIS. With no active LIS the method returns
                // false and logs the sample ID.
                lis = LisActivateService.Instance.ActiveLis;
                if (lis == null)
                {
                    return false;
                }

                // The flag records that an active LIS was found, not the answer itself. A false
                // return from IsDirectTransmitQcSample is not logged, and sampleID is passed on
                // without a check.
                isSuccess = true;
                return lis.IsDirectTransmitQcSample(sampleID);
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ApplicationsHelper.IsDirectTransmitQCSample:fail, sampleID is {0}, lis is {1}, isSuccess is {2}.",
                        sampleID, lis, isSuccess);
                }
            }
        }

        /// <summary>
        /// 查找月度某种质控物级别FOV模式下的批号列表
        /// </summary>
        /// <param name="time">月度时间</param>
        /// <param name="instrumentSerialNo">仪器序列号</param>
        /// <returns>QCBatch列表</returns>
        internal static List<ILJQCBatch> QueryLJQCMonthlyBatch(string instrumentSerialNo, QCMaterialLevel level, DateTime time)
        {
            bool isSuccess = false;
            ILJQCBatchRepository reps = null;
            // The list is created up front. A repository that finds no batches therefore yields an
            // empty list, while null is returned only for a missing serial number, repository or
            // container.
            List<ILJQCBatch> batches = new List<ILJQCBatch>();

            try
            {
                if (string.IsNullOrEmpty(instrumentSerialNo))
                {
                    return null;
                }

                reps = RepositoryFactory.GetRepository(typeof(ILJQCBatch)) as ILJQCBatchRepository;
                if (reps == null)
                {
                    return null;
                }

                // The range covers one calendar month. Example: time on the 15th at 10:30 gives
                // AddDays(1 - 15) = AddDays(-14), the 1st at 10:30. Adding one month reaches the
                // 1st of the next month at 10:30, and minus 1 ms ends the range at 10:29:59.999
                // that day. The time of day is kept at both ends.
                ARContainer<ILJQCBatch> batchList = reps.QueryAnalyzedBatches(instrumentSerialNo, level, time.AddDays(1 - time.Day),
                    time.AddDays(1 - time.Day).AddMonths(1).AddMilliseconds(-1));
                if (batchList == null)
                {
                    return null;
                }

                int index;
                // The container is copied element by element, so callers receive a plain
                // List<ILJQCBatch> in the repository's order instead of the ARContainer.
                for (index = 0; index < batchList.Count; index++)
                {
                    batches.Add(batchList[index]);
                }

                isSuccess = true;
                return batches;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ApplicationsHelper.QueryLJQCMonthlyBatch:fail,instrumentSerialNo is {0}, level is {1}, time is {2}, isSuccess is {3}",
                        instrumentSerialNo, level, time, isSuccess);
                }
            }
        }

        /// <summary>
        /// 根据指定的条件查询QC批号信息
        /// </summary>
        /// <param name="instrumentSerialNo">仪器序列号</param>
        /// <param name="instrumentQCChannelType">简化QC通道类型</param>
        /// <param name="batchNo">批号</param>
        /// <returns>QC批号信息</returns>
        internal static IQCBatchBase QueryQCBatch(QCType type, string instrumentSerialNo, InstrumentQCChannelType instrumentQCChannelType, int batchNo)
        {
            QCTypeDescription desc = null;
            bool isSuccess = false;
            try
            {
                if (string.IsNullOrEmpty(instrumentSerialNo))
                {
                    return null;
                }

                // qctypeDescriptions maps a QCType to the functions that query and update batches
                // of that type. A type with no entry returns null and is logged together with the
                // serial number and batch number.
                desc = qctypeDescriptions.ContainsKey(type) ? qctypeDescriptions[type] : null;
                if (desc == null)
                {
                    return null;
                }

                // The flag is set before QueryFunc runs. A null batch from it is returned without
                // a failure entry, and so is any exception it throws.
                isSuccess = true;
                return desc.QueryFunc(instrumentSerialNo, instrumentQCChannelType, batchNo);
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ApplicationsHelper.QueryQCBatch:fail, type is {0}, instrumentSerialNo is {1}, batchNo is {2}, desc is {3}.",
                        type, instrumentSerialNo, batchNo, desc);
                }
            }
        }

        /// <summary>
        /// 根据指定的条件查询QC批号信息
        /// </summary>
        /// <param name="identifier">QC批号唯一标识</param>
        /// <returns>QC批号信息</returns>
        internal static IQCBatchBase QueryQCBatch(QCType type, string identifier)
        {
            QCTypeDescription desc = null;
            bool isSuccess = false;
            try
            {
                if (string.IsNullOrEmpty(identifier))
                {
                    return null;
                }

                // The lookup by type works as in the other overload. Only the identifier query
                // function differs, and an empty identifier returns null before the lookup.
                desc = qctypeDescriptions.ContainsKey(type) ? qctypeDescriptions[type] : null;
                if (desc == null)
                {
                    return null;
                }

                isSuccess = true;
                return desc.QueryIdentyFunc(identifier);
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ApplicationsHelper.QueryQCBatch:fail, type is {0}, identifier is {1}, desc is {2}.",
                        type, identifier, desc);
                }
            }
        }

        /// <summary>
        /// 根据指定的QC批号信息更新QC批号
        /// </summary>
        /// <param name="batch">QC批号信息</param>
        /// <returns>执行结果（true or false）</returns>
        internal static bool UpdateQCBatch(IQCBatchBase batch)
        {
            QCTypeDescription desc = null;
            bool updateRes = false, isSuccess = false;
            try
            {
                // The description is chosen by asking each entry's MatchTypeFunc whether it
                // accepts the batch, not by a QCType key. The first accepting entry in the
                // dictionary's value order wins. No match returns false, and a null batch is
                // handed to the match functions unchanged.
                desc = qctypeDescriptions.Values.FirstOrDefault(d => d.MatchTypeFunc(batch));
                if (desc == null)
                    return false;

                // UpdateFunc's result becomes the method result, and a false from it is logged
                // along with the chosen description.
                updateRes = desc.UpdateFunc(batch);
                isSuccess = updateRes;

                return isSuccess;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ApplicationsHelper.UpdateQCBatch:fail, batch is {0}, desc is {1}, updateRes is {2}, isSuccess is {3}.",
                                            batch, desc, updateRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// 根据指定的条件查询LJ批号信息
        /// </summary>
        /// <param name="instrumentSerialNo">仪器序列号</param>
        /// <param name="batchNo">批号</param>
        /// <returns>LJ批号信息</returns>
        private static ILJQCBatch QueryLJ(string instrumentSerialNo, InstrumentQCChannelType instrumentQCChannelType, int batchNo)
        {
            ILJQCBatchRepository reps = null;
            bool isSuccess = false;
            try
            {
                reps = RepositoryFactory.GetRepository(typeof(ILJQCBatch)) as ILJQCBatchRepository;
                if (reps == null)
                {
                    return null;
                }

                // Serial number, channel type and batch number go straight to the repository. Any
                // result, including null, counts as success, so a batch that is not found is not
                // logged here.
                ILJQCBatch batch = reps.Query(instrumentSerialNo, instrumentQCChannelType, batchNo);
                isSuccess = true;
                return batch;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ApplicationsHelper.QueryLJ:fail, instrumentSerialNo is {0}, batchNo is {1}, reps is {2}, isSuccess is {3}.",
                        instrumentSerialNo, batchNo, reps, isSuccess);
                }
            }
        }

        /// <summary>
        /// 根据指定的条件查询LJ批号信息
        /// </summary>
        /// <param name="identifier">LJ批号唯一标识</param>
        /// <returns>LJ批号信息</returns>
        private static ILJQCBatch QueryLJByIdenty(string identifier)
        {
            ILJQCBatchRepository reps = null;
            bool isSuccess = false;
            try
            {
                reps = RepositoryFactory.GetRepository(typeof(ILJQCBatch)) as ILJQCBatchRepository;
                if (reps == null)
                {
                    return null;
                }

                // As in QueryLJ, a null batch from the repository still sets the flag. Only a
                // missing repository or an exception is logged.
                ILJQCBatch batch = reps.Query(identifier);
                isSuccess = true;
                return batch;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ApplicationsHelper.QueryLJByIdenty:fail, identifier is {0} reps is {1}.", identifier, reps);
                }
            }
        }

        /// <summary>
        /// 根据指定的LJ批号信息更新QC批号
        /// </summary>
        /// <param name="batch">LJ批号信息</param>
        /// <returns>执行结果（true or false）</returns>
        private static bool UpdateLJ(IQCBatchBase batch)
        {
            ILJQCBatchRepository reps = null;
            bool updateRes = false, isSuccess = false;
            QCBatchRepositoryUpdateParts updateParts = 0;
            try
            {
                reps = RepositoryFactory.GetRepository(typeof(ILJQCBatch)) as ILJQCBatchRepository;
                if (reps == null)
                {
                    return false;
                }

                // The batch is cast with as before the update. updateParts is filled by the
                // repository and read only by the failure entry, so callers see just the boolean
                // result.
                updateRes = reps.Update(batch as ILJQCBatch, out updateParts);
                isSuccess = updateRes;

                return isSuccess;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ApplicationsHelper.UpdateLJ:fail, batch is {0}, reps is {1}, updateRes is {2}, updateParts is {3}, isSuccess is {4}.",
                        batch, reps, updateRes, updateParts, isSuccess);
                }
            }
        }

        /// <summary>
        /// 根据指定的条件查询Xb批号信息
        /// </summary>
        /// <param name="instrumentSerialNo">仪器序列号</param>
        /// <param name="instrumentQCChannelType">简化QC通道类型</param>
        /// <param name="batchNo">批号</param>
        /// <returns>XB批号信息</returns>
        private static IXBQCBatch QueryXB(string instrumentSerialNo, InstrumentQCChannelType instrumentQCChannelType = InstrumentQCChannelType.BloodRoutine, int batchNo = 0)
        {
            IXBQCBatchRepository reps = null;
            bool isSuccess = false;

            try
            {
                reps = RepositoryFactory.GetRepository(typeof(IXBQCBatch)) as IXBQCBatchRepository;
                if (reps == null)
                {
                    return null;
                }

                // The first batch in the instrument's container is returned. A null or empty
                // container gives null and, unlike QueryLJ, that not-found case is logged.
                ARContainer<IXBQCBatch> batchList = reps.QueryByInstrument(instrumentSerialNo);
                if (batchList != null && batchList.Count > 0)
                {
                    isSuccess = true;
                    return batchList[0];
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ApplicationsHelper.QueryXB:fail, instrumentSerialNo is {0}, reps is {1}, isSuccess is {2}.",
                        instrumentSerialNo, reps, isSuccess);
                }
            }
        }

        /// <summary>
        /// 根据指定的条件查询XB批号信息
        /// </summary>
        /// <param name="identifier">xB批号唯一标识</param>
        /// <returns>XB批号信息</returns>
        private static IXBQCBatch QueryXBByIdenty(string identifier)
        {
            IXBQCBatchRepository reps = null;
            bool isSuccess = false;

            try
            {
                reps = RepositoryFactory.GetRepository(typeof(IXBQCBatch)) as IXBQCBatchRepository;
                if (reps == null)
                {
                    return null;
                }

                // A null batch from the repository still counts as success, matching
                // QueryLJByIdenty.
                IXBQCBatch batch = reps.Query(identifier);
                isSuccess = true;
                return batch;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ApplicationsHelper.QueryXBByIdenty:fail, identifier is {0} reps is {1}.", identifier, reps);
                }
            }
        }

        /// <summary>
        /// 根据指定的XB批号信息更新QC批号
        /// </summary>
        /// <param name="batch">XB批号信息</param>
        /// <returns>执行结果（true or false）</returns>
        private static bool UpdateXB(IQCBatchBase batch)
        {
            IXBQCBatchRepository reps = null;
            bool updateRes = false, isSuccess = false;
            QCBatchRepositoryUpdateParts updateParts = 0;

            try
            {
                reps = RepositoryFactory.GetRepository(typeof(IXBQCBatch)) as IXBQCBatchRepository;
                if (reps == null)
                {
                    return false;
                }

                // The update works as in UpdateLJ, but through the XB repository and an IXBQCBatch
                // cast. updateParts again only feeds the failure log.
                updateRes = reps.Update(batch as IXBQCBatch, out updateParts);
                isSuccess = updateRes;

                return isSuccess;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ApplicationsHelper.UpdateXB:fail, batch is {0}, reps is {1}, updateRes is {2}, updateParts is {3}, isSuccess is {4}.",
                        batch, reps, updateRes, updateParts, isSuccess);
                }
            }
        }

        /// <summary>
        /// 血常规报告的类型
        /// </summary>
        private static ReportType BloodRoutineReportType
        {
            // Always BloodRoutine. The property only gives that fixed value a name inside this
            // class.
            get { return ReportType.BloodRoutine; }
        }

        public static ReportServiceSetting GetDefaultReportServiceSetting()
        {
            // A new setting is created on each call, with only QueryLisFailHistoryActorIds set.
            // Every other member keeps its default value.
            return new ReportServiceSetting
            {
                QueryLisFailHistoryActorIds = "IDS_TITLE_LIST_STATE"
            };
        }

        /// <summary>
        /// 删除指定的样本
        /// </summary>
        /// <param name="sample">样本</param>
        /// <returns>执行结果（true or false）</returns>
        public static bool DeleteSample(ISample sample)
        {
            ISampleRepository reps = null;
            bool deleteRes = false, isSuccess = false;

            try
            {
                // As in Update(ISpecialist), the repository is fetched first and both values are
                // checked together. The repository's delete result is returned unchanged.
                reps = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
                if (sample == null || reps == null)
                {
                    return false;
                }

                deleteRes = reps.Delete(sample);
                isSuccess = deleteRes;

                return isSuccess;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "ApplicationsHelper.DeleteSample:fail, sample is {0}, reps is {1}, deleteRes is {2}.",
                    sample, reps, deleteRes);
            }
        }

        /// <summary>
        /// 根据指定的样本信息查询样本
        /// </summary>
        /// <param name="identifier">样本信息</param>
        /// <returns>样本</returns>
        public static ISample QuerySample(string identifier)
        {
            ISampleRepository reps = null;
            ISample sample = null;
            bool isSuccess = false;

            try
            {
                // A null or empty identifier returns null before any repository access, and the
                // failure is logged.
                if (string.IsNullOrEmpty(identifier))
                {
                    return null;
                }
                reps = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
                if (reps == null)
                {
                    return null;
                }

                sample = reps.Query(identifier);
                // Success here means a sample was found. A lookup that finds nothing is therefore
                // logged as well, unlike the QC batch queries.
                isSuccess = (null != sample);
                return sample;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ApplicationsHelper.QuerySample:fail, identifier is {0}, reps is {1}, sample is {2}, isSuccess is {3}.",
                        identifier, reps, sample, isSuccess);
                }
            }
        }

        /// <summary>
        /// 根据指定的样本Id 批量查询样本信息
        /// </summary>
        /// <param name="identifiers">样本Id集合</param>
        /// <returns></returns>
        public static List<ISample> QuerySamples(string[] identifiers)
        {
            // Both guard cases return a new empty list rather than null and write their own log
            // entry. There is no try/finally here, so exceptions from the repository are not
            // logged by this method.
            if (identifiers == null)
            {
                TraceLogger.RecordInfo("ApplicationsHelper.QuerySamples:null == identifiers");
                return new List<ISample>();
            }

            var reps = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
            if (reps == null)
            {
                TraceLogger.RecordInfo("ApplicationsHelper.QuerySamples:null == reps");
                return new List<ISample>();
            }

            // The repository's list is returned directly. How unknown or repeated identifiers are
            // handled depends on that repository.
            return reps.Query(identifiers);
        }

        /// <summary>
        /// 查询样本最新计数模式分析仪对象
        /// </summary>
        /// <param name="sample">样本</param>
        /// <returns>分析仪</returns>
        public static IAnalyzer GetLastestCountAnalyzer(ISample sample)
        {
            IAnalyzer analyzer = null;
            bool isSuccess = false;
            try
            {
                if (sample == null)
                {
                    return null;
                }

                // Choosing the analyzer is left to AnalyzerActivateService. A null answer counts
                // as a failure and is logged with the sample.
                analyzer = AnalyzerActivateService.Instance.GetLastestCountAnalyzer(sample);
                isSuccess = (null != analyzer);
                return analyzer;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "ApplicationsHelper.GetLastestCountAnalyzer:fail, sample is {0}, analyzer is {1}, isSuccess is {2}.",
                    sample, analyzer, isSuccess);
            }
        }

        /// <summary>
        /// 填充样本操作者分析仪
        /// </summary>
        /// <param name="orderUserState">样本操作者状态</param>
        /// <param name="sample">样本</param>
        /// <param name="analyzer">分析仪</param>
        public static void FillOrderUserState(OrderUserState orderUserState, ISample sample, IAnalyzer analyzer)
        {
            if (null == orderUserState)
            {
                return;
            }

            // analyzerIdentifiers collects the newly found identifiers. analyzers then puts them
            // in front of the identifiers already stored on orderUserState.
            List<string> analyzers = new List<string>();
            List<string> analyzerIdentifiers = new List<string>();
            // The given analyzer is added first, so it leads the final list when present.
            if (analyzer != null)
                analyzerIdentifiers.Add(analyzer.Identifier);

            if (sample != null)
            {
                List<ITest> tests = sample.Tests;
                // Serials are taken from the sample's tests, empty ones are dropped and duplicates
                // removed, so each instrument is resolved once. A serial with no matching analyzer
                // is skipped.
                IEnumerable<string> serials = tests.Select(t => t.InstrumentSerialNo).Where(serial => !string.IsNullOrEmpty(serial)).Distinct();
                foreach (string serial in serials)
                {
                    IAnalyzer currentAnalyzer = AnalyzerActivateService.Instance.GetAnalyzerByInstrumentSerialNo(serial);
                    if (currentAnalyzer != null)
                        analyzerIdentifiers.Add(currentAnalyzer.Identifier);
                }
            }
            // Example: analyzer A, tests on serials S1, S1 and S2 resolving to A and B, and a
            // stored list of C, A. This gives A, A, B, then C, A appended, and Distinct reduces it
            // to A, B, C.
            analyzers.AddRange(analyzerIdentifiers);
            analyzers.AddRange(orderUserState.SampleRelatedAnalyzerIdentifiers);
            // Distinct keeps the first occurrence of each identifier, so new identifiers come
            // before older ones. The property is then replaced with a new list rather than changed
            // in place.
            orderUserState.SampleRelatedAnalyzerIdentifiers = analyzers.Distinct().ToList();
        }

        /// <summary>
        /// 根据指定的一致性样本信息更新一致性样本
        /// </summary>
        /// <param name="sample">一致性样本信息</param>
        /// <returns>执行结果（true or false）</returns>
        public static bool UpdateConsistencySample(IConsistencySample sample)
        {
            IConsistencySampleRepository reps = null;
            bool updateRes = false, isSuccess = false;

            try
            {
                // A null sample returns false before the repository is fetched, so the entry shows
                // reps as null.
                if (sample == null)
                {
                    return false;
                }
                reps = RepositoryFactory.GetRepository(typeof(IConsistencySample)) as IConsistencySampleRepository;
                if (reps == null)
                {
                    return false;
                }

                // The repository result is returned as is, and a false result is logged with the
                // sample and repository.
                updateRes = reps.Update(sample);
                isSuccess = updateRes;

                return isSuccess;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "ApplicationsHelper.UpdateConsistencySample:fail, sample is {0}, reps is {1}, updateRes is {2}, isSuccess is {3}.",
                    sample, reps, updateRes, isSuccess);
            }
        }

        /// <summary>
        /// 更新一致性组
        /// </summary>
        /// <param name="group">一致性组</param>
        /// <param name="consistencySample">一致性样本</param>
        /// <param name="matchedTests">匹配的项目列表</param>
        /// <returns>执行结果（true or false）</returns>
        public static bool UpdateConsistencyGroup(IConsistencyGroup group, IConsistencySample consistencySample, List<IConsistencyTest> matchedTests)
        {
            IConsistencyGroupRepository reps = null;
            bool updateRes = false, isSuccess = false;

            try
            {
                // All three arguments are required. Any null returns false and is logged.
                if (group == null || consistencySample == null || matchedTests == null)
                {
                    return false;
                }

                // ConsistencyGroupService updates the group's link to the sample and matched tests
                // first. Only if that returns true is the group saved. A false there returns false
                // without any repository call.
                if (!ConsistencyGroupService.Instance.UpdateRelatedSample(group, consistencySample, matchedTests))
                {
                    return false;
                }

                // The repository is fetched after the service step. If it is missing, that step
                // has already run and the method still returns false.
                reps = RepositoryFactory.GetRepository(typeof(IConsistencyGroup)) as IConsistencyGroupRepository;
                if (reps == null)
                {
                    return false;
                }

                // The group is always saved with ConsistencyOperateType.Default. The failure entry
                // lists the three inputs but not reps or updateRes.
                updateRes = reps.Update(group, ConsistencyOperateType.Default);
                isSuccess = updateRes;
                return isSuccess;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "ApplicationsHelper.UpdateConsistencyGroup:fail, group is {0}, consistencySample is {1}, matchedTests is {2}",
                    group, consistencySample, matchedTests);
            }
        }

        /// <summary>
        /// 根据指定的样本信息更新样本
        /// </summary>
        /// <param name="sample">样本信息</param>
        /// <returns>执行结果（true or false）</returns>
        public static bool UpdateSample(ISample sample, OperateType operateType = OperateType.Default)
        {
            ISampleRepository reps = null;
            bool updateRes = false, isSuccess = false;

            try
            {
                if (sample == null)
                {
                    return false;
                }
                reps = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
                if (reps == null)
                {
                    return false;
                }

                // operateType is Default unless the caller gives another value, and it is passed
                // to the repository with the sample. It also appears in the failure entry.
                updateRes = reps.Update(sample, operateType);
                isSuccess = updateRes;

                return isSuccess;
            }
            finally
            {
                if (!isSuccess)
                {
                    TraceLogger.RecordInfo("ApplicationsHelper.UpdateSample:fail, sample is {0}, reps is {1}, updateRes is {2}, isSuccess is {3}, opearateType is {4}.",
                        sample, reps, updateRes, isSuccess, operateType);
                }
            }
        }
    }
}
