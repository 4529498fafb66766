/*
 * Turns CRP and smear analyzer results into stored samples. It also reads and writes typed
 * configuration through caller-supplied delegates, builds patient and history views from stored
 * samples, and writes the LIS file-transfer directory file. It records sample history and routes,
 * and tests whether a time falls in the current work day. Both prepare methods follow one path
 * while holding a lock object obtained for the sample ID: reuse the sample related to the tube,
 * else query the repository by the analysis work day, else create a sample and add it. Most
 * methods declare their working values before a try block so a finally block can log them whenever
 * the success flag was not set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.ConfigService;
using System.IO;
using Quavito.Hematology.Utility;
using Quavito.Hematology.XpertOperation;

namespace Quavito.Hematology.Applications
{
    internal static partial class ApplicationsHelper
    {
        #region Prepare Crp Sample
        /// <summary>
        /// Finds or creates the sample a CRP result belongs to and merges the result into it.
        /// Returns null when there is no result, no analysis time, no sample repository, or sample
        /// creation fails.
        /// </summary>
        private static ISample PrepareCrpSample(AnalyzerCrpResult result, ITube relateTube)
        {
                if (null == result)
                    return null;

                // A result with no analysis time yields null. These early returns come before the
                // try block, so unlike later failures they write no log line.
                DateTime? analyzeTime = result.AnalyzeInfo.AnalyseTime;
                if (!analyzeTime.HasValue)
                    return null;

                // The repository is looked up by the ISample type. If the lookup does not give an
                // ISampleRepository, the method returns null.
                ISampleRepository reps = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
                if (null == reps)
                    return null;

                // These are declared outside the try block so the finally block can include them
                // in its failure log. mergeRes keeps its None value on every CRP path.
                ISample sample = null;
                ISample querySample = null;
                MergeCRPResult mergeRes = MergeCRPResult.None;
                bool addRes = false;
                bool isSuccess = false;
                try
                {
                    SampleInfo smpInfo = result.SampleInfo;
                    CrpAnalyseInfo crpAnalyzeInfo = result.AnalyzeInfo;
                    // The lookup, query and add below all run inside one lock on the object
                    // ReportService returns for this sample ID. Calls that receive the same object
                    // therefore cannot interleave between finding no sample and adding a new one.
                    object sampleLock = ReportService.Instance.GetSampleLock(smpInfo.SampleID);

                        lock (sampleLock)
                        {
                            // A background sample ID bypasses both the related-sample match and
                            // the repository query. It goes straight to the background search
                            // below.
                            bool isBackGrd = SampleDataHelper.IsBackground(smpInfo.SampleID);
                            ISample relateSample = AnalyzeService.Instance.FindRelateSample(relateTube, smpInfo.SampleID, smpInfo.ItemType);
                            List<ITest> modifiedTests = new List<ITest>();
                            bool modifiedSample = false;
                            // Wraps the single CRP result in an AnalyzerResults so the general
                            // Match method can merge it. Each AnalyzeInfo field falls back to an
                            // empty string, InstrumentType.BC6000 or a new TubePosition when
                            // AnalyzeInfo is null.
                            AnalyzerResults curResult = new AnalyzerResults((new List<AnalyzerResultBase> { result }), result.SampleInfo, new PatientInfo(), result.AnalyzeInfo!=null?result.AnalyzeInfo.AnalyseTime : null,
                                    result.AnalyzeInfo != null?  result.AnalyzeInfo.InstrumentSerialNo : string.Empty, result.AnalyzeInfo != null ? result.AnalyzeInfo.InstrumentType : InstrumentType.BC6000, 
                                    result.AnalyzeInfo != null ? result.AnalyzeInfo.AnalyseMode : string.Empty, result.AnalyzeInfo != null ? result.AnalyzeInfo.InstrumentName : string.Empty,
                                    result.AnalyzeInfo != null ? result.AnalyzeInfo.TubePosition : new TubePosition());
                            // Precedence is the sample related to the tube first, then a stored
                            // sample from the repository, then a new sample.
                            if (!isBackGrd && null != relateSample)
                            {
                                sample = relateSample;
                                sample.Match(curResult,
                                             true,
                                             out modifiedTests,
                                             out modifiedSample);
                            }
                            else
                            {
                                // The query uses the work day computed from the analysis time, not
                                // from the current time. A result is therefore matched within the
                                // work day it was analyzed in.
                                querySample = isBackGrd ? null : reps.Query(WorkDayHelper.ComputeWorkDay(analyzeTime.Value), smpInfo.SampleID, smpInfo.ItemType);
                                if (null != querySample)
                                {
                                    sample = querySample;
                                    sample.Match(curResult,
                                                 true,
                                                 out modifiedTests,
                                                 out modifiedSample);
                                }
                                else
                                {
                                    if (isBackGrd)
                                    {
                                        // A background result is matched against an existing
                                        // background sample by work day, sample ID, instrument
                                        // serial number, exact analysis time and item type. This
                                        // treats a resent identical background result as a repeat.
                                        sample = WorkDaySamplesQuerier.Instance.FindBackGroudSample(WorkDayHelper.ComputeWorkDay(analyzeTime.Value),
                                            smpInfo.SampleID, crpAnalyzeInfo.InstrumentSerialNo, analyzeTime.Value, smpInfo.ItemType); 
                                        if (null != sample)
                                        {
                                            TraceLogger.RecordInfo("ApplicationsHelper.PrepareCrpSample: repeat background sample, analyzeTime is {0}, sampleID is {1}, instrumentSerialNo is {2}, analyzeTime is {3}, projectType is {4}.",
                                                                   analyzeTime.Value,
                                                                   smpInfo.SampleID,
                                                                   crpAnalyzeInfo.InstrumentSerialNo,
                                                                   analyzeTime.Value,
                                                                   smpInfo.ItemType);
                                            // The repeat sample is returned unchanged, with no
                                            // merge. isSuccess is not set on this path, so the
                                            // finally block still writes its fail line.
                                            return sample;
                                        }
                                    }

                                    // Sets CreateTime on the result's own SampleInfo object before
                                    // creation, so the new sample's creation time is the analysis
                                    // time.
                                    smpInfo.CreateTime = analyzeTime.Value;
                                    bool isQCSample = IsDirectTransmitQCSample(smpInfo.SampleID);
                                    sample = SampleFactory.Instance.Create(smpInfo, crpAnalyzeInfo, result.Parameters, result.Alaram, isQCSample);
                                    if (null == sample)
                                        return null;

                                    // The outcome of Add only feeds the failure log. The created
                                    // sample is returned either way.
                                    addRes = reps.Add(sample);
                                }
                            }
                        }

                    // Any non-null sample counts as success, whether it was related, queried or
                    // newly created.
                    isSuccess = (null != sample);
                    return sample;
                }
                finally
                {
                    if (!isSuccess)
                        TraceLogger.RecordInfo("ApplicationsHelper.PrepareCrpSample:fail, result is {0}, reps is {1}, sample is {2}, querySample is {3}, mergeRes is {4}, addRes is {5}, isSuccess is {6}, analyzeTime is {7}, relateTube is {8}.",
                                               result,
                                               reps,
                                               sample,
                                               querySample,
                                               mergeRes,
                                               addRes,
                                               isSuccess,
                                               analyzeTime,
                                               relateTube);
                }
        }
        #endregion

        #region Prepare Smear Sample

        /// <summary>
        /// Finds or creates the sample a smear result belongs to and merges the smear outcome into
        /// it. The analysis-time and repository checks sit inside the try block, so those early
        /// returns are logged, unlike in PrepareCrpSample.
        /// </summary>
        private static ISample PrepareSmearSample(AnalyzerSmearResult result, ITube relateTube)
        {
                // Declared before the try block so the finally block can log whichever values were
                // reached before a failure or exception.
                DateTime? analyzeTime = null;
                ISampleRepository reps = null;
                ISample sample = null;
                ISample querySample = null;
                MergeSmearResult mergeRes = MergeSmearResult.None;
                bool addRes = false;
                bool isSuccess = false;
                try
                {
                    SmearAnalyseInfo smearAnalyzeInfo = result.AnalyzeInfo;
                    analyzeTime = smearAnalyzeInfo.AnalyseTime;
                    if (!analyzeTime.HasValue)
                        return null;

                    reps = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
                    if (null == reps)
                        return null;

                    SampleInfo smpInfo = result.SampleInfo;

                    object sampleLock = ReportService.Instance.GetSampleLock(smpInfo.SampleID);

                    // As with CRP, lookup and add for one sample ID run inside the lock object
                    // returned for that ID.
                    lock (sampleLock)
                    {
                        ISample relateSample = AnalyzeService.Instance.FindRelateSample(relateTube, smpInfo.SampleID, smpInfo.ItemType);
                        if (null != relateSample)
                        {
                            sample = relateSample;
                            // The merge is skipped when the sample is marked UnexpectedDispatch
                            // and the smear failed in open mode. The sample is still returned and
                            // counted as a success.
                            if (!(sample.UnexpectedDispatch && SmearResult.Fail == result.Result && smearAnalyzeInfo.IsOpenMode()))
                            {
                                mergeRes = sample.MergeSmear(result);
                            }

                        }
                        else
                        {
                            // A sample not related to the tube is looked up by the work day of the
                            // analysis time, sample ID and item type.
                            querySample = reps.Query(WorkDayHelper.ComputeWorkDay(analyzeTime.Value), smpInfo.SampleID, smpInfo.ItemType);
                            if (null != querySample)
                            {
                                sample = querySample;
                                if (!(sample.UnexpectedDispatch && SmearResult.Fail == result.Result && smearAnalyzeInfo.IsOpenMode()))
                                {
                                    mergeRes = sample.MergeSmear(result);
                                }

                            }
                            else
                            {
                                // With no existing sample, a failed open-mode smear creates
                                // nothing. The method returns null, which the finally block logs.
                                if (SmearResult.Fail == result.Result && smearAnalyzeInfo.IsOpenMode())
                                    return null;

                                smpInfo.CreateTime = analyzeTime.Value;
                                bool isQCSample = IsDirectTransmitQCSample(smpInfo.SampleID);
                                // The new sample is built from the smear outcome and its item
                                // source rather than from parameters.
                                sample = SampleFactory.Instance.Create(smpInfo, smearAnalyzeInfo, result.Result, result.ItemSource, isQCSample);
                               
                                if (null == sample)
                                    return null;

                                // The Add result is only kept for the failure log. The created
                                // sample is returned regardless.
                                addRes = reps.Add(sample);
                            }
                        }
                    }

                    isSuccess = (null != sample);
                    return sample;
                }
                finally
                {
                    if (!isSuccess)
                        TraceLogger.RecordInfo("ApplicationsHelper.PrepareSmearSample:fail, result is {0}, reps is {1}, sample is {2}, querySample is {3}, mergeRes is {4}, addRes is {5}, isSuccess is {6}, analyzeTime is {7}, relateTube is {8}.",
                                               result,
                                               reps,
                                               sample,
                                               querySample,
                                               mergeRes,
                                               addRes,
                                               isSuccess,
                                               analyzeTime,
                                               relateTube);
                }
        }

        #endregion


        /// <summary>
        /// Loads a fresh TConfig from ConfigProvider and maps it to a DTO with the converter.
        /// Returns null when the converter is null, without logging, or when no config can be
        /// loaded. A null converter result is still returned and counted as success. The finally
        /// block also logs when the converter throws.
        /// </summary>
        public static TConfigDto GetConfig<TConfig, TConfigDto>(Func<TConfig, TConfigDto> converter)
            where TConfig : BaseConfigData
            where TConfigDto : class
        {
            if (null == converter)
                return null;

            TConfig cfg = null;
            bool isSuccess = false;
            try
            {
                cfg = ConfigProvider.New<TConfig>();
                if (null == cfg)
                    return null;

                TConfigDto res = converter(cfg);
                isSuccess = true;
                return res;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess,
                                         "GetConfig:fail, type is {0}.",
                                         typeof(TConfig));
            }
        }

        /// <summary>
        /// True only when both the config and the DTO are non-null. A type check alone does not
        /// validate content.
        /// </summary>
        public static bool CheckConfigDtoValid<TConfig, TConfigDto>(TConfig cfg, TConfigDto dto)
            where TConfig : class
            where TConfigDto : class
        {
            return (null != cfg && null != dto);
        }

        /// <summary>
        /// Validates a DTO against the loaded config, applies it through setter, saves, then
        /// optionally runs postSetAction with the old and new configs. Returns false when validator
        /// or setter is null (not logged), or when loading, validation or saving fails (logged).
        /// </summary>
        public static bool SetConfig<TConfig, TConfigDto>(TConfigDto cfgdto, Func<TConfig, TConfigDto, bool> validator,
            Action<TConfig, TConfigDto> setter, Action<TConfig, TConfig> postSetAction)
            where TConfig : BaseConfigData
        {
            if (null == validator || null == setter)
                return false;

            TConfig cfg = null;
            bool isValid = false;
            bool saveRes = false;
            bool isSuccess = false;
            try
            {
                // A separate instance is loaded before the setter changes anything, and only when
                // postSetAction is supplied. That callback can then compare the values from before
                // the change with the edited ones.
                TConfig currentCfg = (null != postSetAction) ? ConfigProvider.New<TConfig>() : null;

                // This second instance is the one that is validated, edited and saved.
                cfg = ConfigProvider.New<TConfig>();
                if (null == cfg)
                    return false;

                isValid = validator(cfg, cfgdto);
                if (!isValid)
                    return false;

                setter(cfg, cfgdto);
                // The save happens before postSetAction. A failed save returns false without
                // running the callback. If the callback throws, the save has already happened but
                // the failure line is still logged.
                saveRes = cfg.UpdateConfig(false);
                if (!saveRes)
                    return false;

                if (null != postSetAction)
                    postSetAction(currentCfg, cfg);

                isSuccess = true;
                return true;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess,
                                         "SetConfigDto:fail, type is {0}, cfg is {1}, isValid is {2}, saveRes is {3}.",
                                         typeof(TConfig),
                                         cfg,
                                         isValid,
                                         saveRes);
            }
        }

        #region analyzeResultStuff
        /// <summary>
        /// The reviewed postfix comes from the active LIS's communication info. It stays an empty
        /// string when no LIS is active.
        /// </summary>
        public static AnalyzerResultFormattingParam GetsAnalyzerResultFormattingParam()
        {
            string reviewedPostfix = string.Empty;


            ILis activeLis = LisActivateService.Instance.ActiveLis;
            if (activeLis != null)
            {
                reviewedPostfix = activeLis.CommunicationInfo.ReviewedPostfix;
            }

            return new AnalyzerResultFormattingParam(reviewedPostfix);
        }

        /// <summary>
        /// Builds the patient for a sample from its patient ID, name and last name together with
        /// that sample's history samples. A null sample returns null without logging.
        /// </summary>
        public static IPatient QueryPatient(ISample sample)
        {
            if (null == sample)
                return null;

            PatientIdentifier identifier = null;
            ISampleRepository reps = null;
            ARContainer<ISample> historySamples = null;
            bool isSuccess = false;
            try
            {
                //1 查询标识
                PatientInfo pInfo = sample.PatientInfo;
                identifier = new PatientIdentifier(pInfo.PatientID, pInfo.PatientName, pInfo.PatientLastName);

                // An empty identifier returns null but counts as success, so a sample with no
                // patient identity is not logged as a failure.
                if (identifier.IsEmpty)
                {
                    isSuccess = true;
                    return null;
                }

                reps = RepositoryFactory.GetRepository(typeof(ISample)) as ISampleRepository;
                if (null == reps)
                    return null;

                // A null history result returns null and is logged. A non-null container is passed
                // to PatientFactory.
                historySamples = reps.QueryHistorySamples(sample);
                if (null == historySamples)
                    return null;

                isSuccess = true;
                return PatientFactory.Instance.Create(identifier, historySamples);
            }
            finally
            {
                if (!isSuccess)
                    TraceLogger.RecordInfo("ApplicationsHelper.QueryPatient:fail, sample is {0}, identifier is {1}, reps is {2}, historySamples is {3}, isSuccess is {4}.",
                                           sample,
                                           identifier,
                                           reps,
                                           historySamples,
                                           isSuccess);
            }

        }

        /// <summary>
        /// Turns each history sample into a HistoryInfo restricted to the requested report types. A
        /// null or empty list of samples or of report types returns null, not an empty list.
        /// </summary>
        public static List<HistoryInfo> CreateHistoryResults(List<ISample> historySamples,
                                                             List<ReportType> reportTypes)
        {
            if (null == historySamples || historySamples.Count <= 0)
                return null;

            if (null == reportTypes || reportTypes.Count <= 0)
                return null;

            List<HistoryInfo> results = new List<HistoryInfo>();
            foreach (ISample smp in historySamples)
            {
                List<IReport> effReps = smp.EffectiveReports;
                // Only effective reports whose type is in reportTypes are kept. Their current
                // tests are then flattened into one list per sample.
                List<IReport> efReps = (from rep in effReps where reportTypes.Contains(rep.Type) select rep).ToList();
                List<ITest> tests = (from rep in efReps from test in rep.CurrentTests select test).ToList();
                // The blood-routine test identifier falls back to an empty string when the sample
                // has no current blood-routine test.
                ITest btest = smp.GetCurrentTest(TestType.BloodRoutine);
                HistoryInfo info = new HistoryInfo()
                {
                    SampleIdentifier = smp.SampleIdentifier,
                    BloodRoutineTestIdentifier = (null == btest) ? string.Empty : btest.Identifier,
                    AnalyzeDate = smp.SampleInfo.CreateTime,
                    TestParameters = ToParamModels(smp.GetCurrentParameters(reportTypes, UnitContext.Instance.CurrentParamUnit)),
                };

                // Sets the use type on each parameter model from the filtered tests, applying it
                // through the ParamModel.SetParamUseType callback.
                InstrumentService.Instance.SetParamUseType<ParamModel>(tests,
                                                                       info.TestParameters,
                                                                       (p, m) => p.SetParamUseType(m));

                // Adds one InstrumentTypes entry per filtered test, in test order.
                tests.ForEach(test => info.InstrumentTypes.Add(test.InstrumentType));
                info.CustomParameters = smp.CustomParameters.Select(p => new ParamModel(p)).ToList();
                info.MicroCheckParameters = smp.MicroCheckResult.Select(p => new ParamModel(p)).ToList();
                info.MorphologyCheckResult = smp.MorphologyCheckResult.Select(p => new ParamModel(p)).ToList();
                info.CustomParamResult = smp.CustomParamResult.Select(p => new ParamModel(p)).ToList();

                // Holds one remark per requested report type. A report type listed twice writes
                // the same key twice, and the second value wins.
                Dictionary<ReportType, string> remark = new Dictionary<ReportType, string>();
                foreach (ReportType reportType in reportTypes)
                {
                    string remarkTemp = smp.GetRemark(reportType);
                    remark[reportType] = remarkTemp;
                }
                info.Remark = remark;
                info.Diagnosis = smp.PatientInfo.Diagnosis;
                results.Add(info);
            }
            return results;
        }

        /// <summary>
        /// 设置文件传输代理使用的目录信息
        /// </summary>
        public static void SetFileTransferProxyDirectory(CommunicationInfo info)
        {
            // Only the Files channel writes real directories. Any other channel writes empty
            // values, so the file no longer points the proxy at a directory.
            bool isFileTransferProxy = (CommunicationChannel.Files == info.ChannelType);
            string result2Lis = isFileTransferProxy ? info.ResultDirectory : string.Empty;
            string workSheet2Lis = isFileTransferProxy ? info.WorksheetDirectory : string.Empty;
            // If the communication directory is missing and cannot be created, the failure is
            // logged and nothing is written.
            if (!Directory.Exists(ServerAppEnvironment.LisCommunicationDir))
            {
                bool createRes = FileSystemOperator.CreateDir(ServerAppEnvironment.LisCommunicationDir, true);
                TraceLogger.RecordInfoIf(!createRes,
                                         "ApplicationsHelper.SetFileTransferProxyDirectory:CreateDir failed.");
                if (!createRes)
                    return;
            }
            string protocolDirFilePath = Path.Combine(ServerAppEnvironment.LisCommunicationDir, "ProtocolDir.ini");
            // A failed file creation is only logged. The File.Exists check that follows then skips
            // the write.
            if (!File.Exists(protocolDirFilePath))
            {
                bool success = FileSystemOperator.CreateFile(protocolDirFilePath, true);
                TraceLogger.RecordInfoIf(!success,
                                         "ApplicationsHelper.SetFileTransferProxyDirectory create file {0} failed",
                                         protocolDirFilePath);
            }
            if (File.Exists(protocolDirFilePath))
            {

                // FileMode.Truncate empties the existing file, so afterwards it holds exactly the
                // Cal2Lis and Lis2Cal lines.
                using (FileStream fs = new FileStream(protocolDirFilePath, FileMode.Truncate, FileAccess.Write, FileShare.None))
                {
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        sw.WriteLine("Cal2Lis=" + result2Lis);
                        sw.WriteLine("Lis2Cal=" + workSheet2Lis);
                    }
                }
            }
        }

        /// <summary>
        /// Always returns a list: a null or empty Parameters gives an empty list, never null.
        /// </summary>
        private static List<ParamModel> ToParamModels(Parameters parameters)
        {
            List<ParamModel> results = new List<ParamModel>();
            if (null != parameters && parameters.Count > 0)
            {
                results.AddRange(from p in parameters select new ParamModel(p));
            }
            return results;
        }
        #endregion


        /// <summary>
        /// Adds a history record to the sample-history repository. A null history or a missing
        /// repository returns false and is logged. A false Add result is also logged.
        /// </summary>
        public static bool UpdateSampleHistory(ISampleHistory history)
        {
            ISampleHistoryRepository reps = null;
            bool addRes = false;
            bool isSuccess = false;
            try
            {
                if (null == history)
                    return false;

                reps = RepositoryFactory.GetRepository(typeof(ISampleHistory)) as ISampleHistoryRepository;
                if (null == reps)
                    return false;

                addRes = reps.Add(history);
                isSuccess = addRes;
                return true;
            }
            finally
            {
                if (!isSuccess)
                    TraceLogger.RecordInfo("ApplicationsHelper.UpdateSampleHistory:fail, reps is {0}, updateRes is {1}, isSuccess is {2}.",
                                            reps,
                                            addRes,
                                            isSuccess);

            }
        }

        /// <summary>
        /// A null route list throws ArgumentNullException before the try block. This differs from
        /// UpdateSampleHistory, which returns false for null input.
        /// </summary>
        public static bool AddRoute(List<HistoryRoute> routes)
        {
            if (null == routes)
                throw new ArgumentNullException("routes");

            ISampleHistoryRepository reps = null;
            bool addRes = false;
            bool isSuccess = false;
            try
            {
                reps = RepositoryFactory.GetRepository(typeof(ISampleHistory)) as ISampleHistoryRepository;
                if (null == reps)
                    return false;

                addRes = reps.AddRoute(routes);
                isSuccess = addRes;
                return true;
            }
            finally
            {
                if (!isSuccess)
                    TraceLogger.RecordInfo("ApplicationsHelper.AddRoute:fail, reps is {0}, addRes is {1}, isSuccess is {2}.",
                                            reps,
                                            addRes,
                                            isSuccess);

            }
        }

        /// <summary>
        /// Checks a time against the work day computed with no argument, not against the work day
        /// of the time itself.
        /// </summary>
        public static bool InWorkDay(DateTime? analyseTime)
        {
            if (!analyseTime.HasValue)
                return false;

            WorkDay wDay = WorkDayHelper.ComputeWorkDay();

            // The range is half-open: a time equal to StartTime is inside, and a time equal to
            // EndTime is outside. So a time exactly at the boundary belongs to the next work day,
            // not this one.
            if (!(analyseTime >= wDay.StartTime && analyseTime < wDay.EndTime))
            {
                return false;
            }

            return true;
        }

    }


}
