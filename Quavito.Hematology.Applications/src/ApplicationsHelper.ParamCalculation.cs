/*
 * Turns a sample's analyzer tests into parameter view models with hint and delta-check results,
 * recomputes critical flags, and stores new or updated samples together with their sample history.
 * Tests are grouped by the report type ReportTypeHelper.GetReport gives for each test type, and
 * ActiveSpecialistService supplies a specialist per group whose rules drive the critical checks
 * (through RuleRouteService) and the delta-check configuration (through the specialist's
 * RouteGraph). The public CalculateParamModels overload either lists plain parameters or hands
 * each report-type group to the second overload, which adds delta-check results.
 * PrepareSampleHistory and AddSample hold the lock object ReportService returns for the sample ID
 * while they query and create records. Most failures are written to the trace logger from finally
 * blocks, and only argument checks throw.
 */
namespace Quavito.Hematology.Applications
{
    #region using ...

    using System;
    using System.Collections.Generic;
    using Quavito.Hematology.CoreDomains;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.CommonTypes;
    using System.Linq;
    using Quavito.Hematology.ConfigService;
    #endregion

    /// <summary>
    /// Helper class.
    /// </summary>
    internal static partial class ApplicationsHelper
    {
        /// <summary>
        /// Calculates the critical flag and Reset the critical flag.
        /// </summary>
        /// <param name="sample">The sample.</param>
        /// <param name="tests">The new tests.</param>
        /// <param name="patient">The patient history.</param>
        /// <param name="options">The run rule options.</param>
        /// <exception cref="System.ArgumentNullException">
        /// sample
        /// or
        /// tests
        /// or
        /// options
        /// </exception>
        public static void CalculateAndResetCriticalFlag(ISample sample, IList<ITest> tests, IPatient patient, RunRuleOptions options)
        {
            // Check parameters
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            if (tests == null)
            {
                throw new ArgumentNullException("tests");
            }

            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            // Initialize
            var runCriticalFailCount = 0;
            // Two separate counters tell a rule run that returned nothing apart from a flag reset
            // that reported a negative code. Both feed the success test after the loop.
            var resetCriticalFailCount = 0;
            var isSuccess = false;
            try
            {
                // Split from test collection by report type.
                var groups = tests.GroupBy(t => ReportTypeHelper.GetReport(t.Type)).ToArray();
                // Grouping is done once, so each specialist lookup sees all tests of one report
                // type together. With an empty tests list no group exists, isSuccess becomes true
                // and nothing is logged.
                foreach (var group in groups)
                {
                    // Critical Check.
                    var reportType = group.Key;
                    var lstTests = group.ToList();
                    var specialist = ActiveSpecialistService.Instance.GetCriticalCheckSpecialist(reportType, AnalyzerActivateService.Instance.InstrumentTypes, lstTests);
                    // A report type without a critical-check specialist is skipped silently: its
                    // tests are neither checked nor counted as failures.
                    if (specialist == null)
                    {
                        continue;
                    }

                    foreach (var test in lstTests)
                    {
                        // The literal route name CriticalCheck is passed. Patient is not
                        // null-checked in this method, so it may reach the rule run as null.
                        var micros = RuleRouteService.Instance.RunCriticalCheck(reportType, test, patient, specialist, "CriticalCheck", options);
                        if (micros == null)
                        {
                            // A null result counts as one failed check, and that test's flags are
                            // left untouched.
                            runCriticalFailCount++;
                            continue;
                        }

                        var resultCode = sample.ResetParameterCriticalFlag(test, micros);
                        // Any negative code counts as one failed reset, while zero and positive
                        // codes count as success. For example, codes 0, -1 and -3 on three tests
                        // give resetCriticalFailCount 2.
                        resetCriticalFailCount += resultCode < 0 ? 1 : 0;
                    }
                }

                // Success needs both counters at zero. If an exception escapes the loop, isSuccess
                // stays false, so the finally block still logs the counts reached so far before
                // the exception propagates.
                isSuccess = runCriticalFailCount <= 0 && resetCriticalFailCount <= 0;
            }
            finally
            {
                // The log line is written only on failure.
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "ApplicationHelper.CalculateAndResetCriticalFlag:fail, sample is {0}, tests is {1}, patient is {2}, options is {3}, runCriticalFailCount is {4}, resetCriticalFailCount is {5}, isSuccess is {6}.", sample, tests, patient, options, runCriticalFailCount, resetCriticalFailCount, isSuccess);
            }
        }

        /// <summary>
        /// Calculates the ParamModel DC .
        /// </summary>
        /// <param name="customParamModels"></param>
        public static void CalculateCustomDeltaCheck(ISample sample, IPatient patient, List<ParamModel> customParamModels)
        {
            // Unlike the other methods here, a null sample, an empty or null model list, or a null
            // patient makes this method do nothing instead of throwing.
            if (sample == null)
            {
                return;
            }

            if (customParamModels == null
                || customParamModels.Count <= 0)
            {
                return;
            }

            if (patient == null)
            {
                return;
            }

            // The returned dictionary is keyed by parameter name and matched against each model's
            // Name below. A null dictionary leaves every model without delta values.
            var deltaValues = DeltaCheckComputeService.Instance.ComputeCustomDeltaCheckValues(sample, patient);

            foreach (var dto in customParamModels)
            {
                string name = dto.Name;
                // A null dictionary and a name with no entry both yield no delta value.
                var deltaValue = deltaValues == null ? null : (deltaValues.ContainsKey(name) ? deltaValues[name] : null);
                var deltaCheckSd = deltaValue == null ? default(double?) : deltaValue.SD;
                var deltaCheckCv = deltaValue == null ? default(double?) : deltaValue.CV;
                // Custom parameters are not range-checked here, so the in-range flag passed below
                // is always true. Only the presence of SD or CV varies.
                var isInParamRange = true;

                // DCResultDtoAbs is built from the SD value and DCResultDtoPercent from the CV
                // value, each with its presence flag and 0 when absent. For example, SD 1.5 with
                // no CV gives (true, true, 1.5) and (false, true, 0).
                dto.DCResultDtoAbs = new DeltaCheckResultDto(deltaCheckSd.HasValue, isInParamRange, deltaCheckSd.HasValue ? deltaCheckSd.Value : 0);
                dto.DCResultDtoPercent = new DeltaCheckResultDto(deltaCheckCv.HasValue, isInParamRange, deltaCheckCv.HasValue ? deltaCheckCv.Value : 0);
            }
        }

        /// <summary>
        /// Calculates the ParamModel.
        /// </summary>
        /// <param name="tests">The tests.</param>
        /// <param name="currentUnits">Current units</param>
        /// <param name="patient">The patient.</param>
        /// <param name="sfs"></param>
        /// <param name="ppfs">Print parameter flag specification.</param>
        /// <returns>Return ParamModel List.</returns>
        public static List<ParamModel> CalculateParamModels(List<ITest> tests, CurrentParamUnitConfig currentUnits, IPatient patient, SampleFormattingSpecification sfs, PrintParamFlagsSpecification ppfs)
        {
            // Check arguments.
            sfs = sfs == null ? SampleFormattingSpecification.CreateDefault() : sfs;
            // Null formatting and print-flag specifications fall back to defaults, and this
            // happens before the argument checks.
            ppfs = ppfs == null ? PrintParamFlagsSpecification.CreateDefaultSpecification() : ppfs;
            if (tests == null)
            {
                throw new ArgumentNullException("tests");
            }

            if (currentUnits == null)
            {
                throw new ArgumentNullException("currentUnits");
            }

            // Declare variables.
            ISample sample = null;
            List<ITest> current = null;
            var isCurrentTest = false;
            var isSuccess = false;
            try
            {
                var paramHighchar = sfs.ParamHighChar;
                var paramLowchar = sfs.ParamLowChar;
                // Read result data.
                var firstTest = tests.FirstOrDefault();
                // Only the first test's Owner is read. An empty list or an ownerless first test
                // returns an empty list, and because isSuccess is still false the finally block
                // logs it.
                sample = firstTest == null ? null : firstTest.Owner;
                if (sample == null)
                {
                    return new List<ParamModel>();
                }

                var reports = tests.Select(t => t.Report).Distinct();
                // Current tests are collected from every distinct report the tests belong to. If
                // none of those reports has current tests, an empty list is returned and logged.
                current = reports.SelectMany(r => r.CurrentTests).ToList();
                if (current.Count <= 0)
                {
                    return new List<ParamModel>();
                }

                // isCurrentTest is true only when every test is in the Matched state. A single
                // test in another state switches to the plain path below, which uses no specialist
                // and sets no delta-check results.
                isCurrentTest = !tests.Exists(t => ResultType.Matched != t.State);
                if (!isCurrentTest)
                {
                    // Not current. Only to calculate parameters. 
                    isSuccess = true;
                    var lstAll = new List<ParamModel>();
                    // for single tests, calculate all parameters
                    foreach (var test in tests)
                    {
                        // This path reads each test's ParametersInCurrentUnit, while the other
                        // overload asks for parameters in options.CurrentUnits.
                        var parameters = test.ParametersInCurrentUnit;
                        if (parameters != null && parameters.Count > 0)
                        {
                            // Each parameter becomes one model with three hint results computed
                            // from the formatting specification's high and low characters. The
                            // print hint also consults the print flags specification.
                            lstAll.AddRange(parameters.Select(p => new ParamModel(p)
                            {
                                HintResult = HintResult.CalHintResult(paramHighchar, paramLowchar, p),
                                PrintHintResult = HintResult.CalPrintHintResult(paramHighchar, paramLowchar, ppfs, p),
                                RefHintResult = HintResult.CalRefHintResult(paramHighchar, paramLowchar, p)
                            }));
                        }
                    }
                    return lstAll;
                }

                isSuccess = true;
                // Options are derived from the unit configuration once and shared by every
                // report-type group below.
                var options = GetRunRuleOptions(currentUnits);
                // Combine by report type.
                var lstParamDtoAll = new List<ParamModel>();
                var groups = tests.GroupBy(t => ReportTypeHelper.GetReport(t.Type)).ToArray();
                foreach (var group in groups)
                {
                    var lstTests = group.ToList();
                    // Unlike the critical-check path, a null specialist is passed on. The overload
                    // then returns plain parameter models without delta-check results.
                    var specialist = ActiveSpecialistService.Instance.GetSpecialist(group.Key, AnalyzerActivateService.Instance.InstrumentTypes, lstTests);
                    var paramTos = CalculateParamModels(sample, lstTests, patient, specialist, sfs, ppfs, options);
                    lstParamDtoAll.AddRange(paramTos);
                }

                return lstParamDtoAll;
            }
            finally
            {
                // Early empty returns leave isSuccess false, so they are logged here along with
                // exceptions.
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ApplicationsHelper.CalculateParametersDto:fail, tests is {0}, curTests is {1}, isCurrentTest is {2}, isSuccess is {3}.", tests, current, isCurrentTest, isSuccess);
                }
            }
        }

        /// <summary>
        /// Calculates the ParamModel.
        /// </summary>
        /// <param name="sample">The sample.</param>
        /// <param name="tests">The tests.</param>
        /// <param name="patient">The patient.</param>
        /// <param name="specialist">The specialist.</param>
        /// <param name="sfs"></param>
        /// <param name="ppfs">Print parameter flag specification.</param>
        /// <param name="options">The run rule options.</param>
        /// <returns>Return ParamModel List.</returns>
        public static List<ParamModel> CalculateParamModels(ISample sample, List<ITest> tests, IPatient patient, ISpecialist specialist, SampleFormattingSpecification sfs, PrintParamFlagsSpecification ppfs, RunRuleOptions options)
        {
            // Check argument.
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }

            if (tests == null)
            {
                throw new ArgumentNullException("test");
            }

            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            // Defaults are applied here again because this overload can be called directly.
            sfs = sfs == null ? SampleFormattingSpecification.CreateDefault() : sfs;
            ppfs = ppfs == null ? PrintParamFlagsSpecification.CreateDefaultSpecification() : ppfs;

            // Declare variables.
            Dictionary<string, DeltaCheckValue> deltaValues = null;
            // These are declared outside the try block so the finally log can show whatever was
            // loaded before an error or exception.
            List<ParamAndAlertCfgGroupModel> paramCheckModel = null;
            List<DeltaCheckCfgGroupModel> abnormalDeltaCheckModel = null;
            DeltaCheckModels normalDeltaCheckModel = null;
            ParamAndAlertCfgGroupModel paramCheckGroup = null;
            DeltaCheckCfgGroupModel abnormalDeltaCheckGroup = null;

            // Calculates parameters.
            var hasError = false;
            try
            {
                var paramHighchar = sfs.ParamHighChar;
                var paramLowchar = sfs.ParamLowChar;
                var lstAll = new List<ParamModel>();
                // for single tests,calculate all parameters
                foreach (var test in tests)
                {
                    // Parameters are read in options.CurrentUnits, and the same units are passed
                    // to the delta-check computation below.
                    var parameters = test.GetParametersInSpecificUnit(options.CurrentUnits);
                    if (parameters != null && parameters.Count > 0)
                    {
                        lstAll.AddRange(parameters.Select(p => new ParamModel(p)
                        {
                            HintResult = HintResult.CalHintResult(paramHighchar, paramLowchar, p),
                            PrintHintResult = HintResult.CalPrintHintResult(paramHighchar, paramLowchar, ppfs, p),
                            RefHintResult = HintResult.CalRefHintResult(paramHighchar, paramLowchar, p)
                        }));
                    }
                }

                // Without a specialist no delta-check results are set and hasError stays false, so
                // nothing is logged.
                if (specialist != null)
                {
                    // Read delta check.
                    deltaValues = DeltaCheckComputeService.Instance.ComputeDeltaCheckValues(sample, patient, options.CurrentUnits, tests);
                    // Read parameter configurations.
                    var configModel = specialist.RouteGraph;
                    paramCheckModel = DefaultRouteGraphTranslator.ReadParamAlertCheckModel(configModel);
                    abnormalDeltaCheckModel = DefaultRouteGraphTranslator.ReadAbnormalDeltaCheckModel(configModel);
                    normalDeltaCheckModel = DefaultRouteGraphTranslator.ReadNormalDeltaCheckModel(configModel);
                    // Each group list is scanned in order, and the first group for which
                    // IsCfgGroupModelEffect holds is taken. A null list or no match yields null.
                    paramCheckGroup = paramCheckModel == null ? null : paramCheckModel.FirstOrDefault(m => IsCfgGroupModelEffect(sample, patient, specialist, options, m));
                    abnormalDeltaCheckGroup = abnormalDeltaCheckModel == null ? null : abnormalDeltaCheckModel.FirstOrDefault(m => IsCfgGroupModelEffect(sample, patient, specialist, options, m));
                    // Delta checking counts as enabled only when a parameter group, an abnormal
                    // delta-check group and the normal model were all found. Otherwise hasError is
                    // set for the log, but the models still get presence flags and raw values.
                    var isDeltaCheckEnabled = paramCheckGroup != null && abnormalDeltaCheckGroup != null && normalDeltaCheckModel != null;
                    hasError = hasError || !isDeltaCheckEnabled;

                    // Set delta check value.
                    // For only blood tests,delta check values are useless.
                    foreach (var dto in lstAll)
                    {
                        var parameterName = dto.Name;
                        var deltaValue = deltaValues == null ? null : (deltaValues.ContainsKey(parameterName) ? deltaValues[parameterName] : null);
                        var deltaCheckSd = deltaValue == null ? default(double?) : deltaValue.SD;
                        var deltaCheckCv = deltaValue == null ? default(double?) : deltaValue.CV;
                        bool hasDeltaCheckSd = deltaCheckSd.HasValue;
                        bool hasDeltaCheckCv = deltaCheckCv.HasValue;
                        bool isDeltaCheckSdInCheckRange = hasDeltaCheckSd;
                        bool isDeltaCheckCvInCheckRange = hasDeltaCheckCv;
                        double deltaCheckSdValue = hasDeltaCheckSd ? deltaCheckSd.Value : 0;
                        double deltaCheckCvValue = hasDeltaCheckCv ? deltaCheckCv.Value : 0;

                        var isParamInNormalRange = false;
                        var isParamInRange = false;
                        var isParamNormal = false;

                        // The in-range flags become the opposite of presence. An absent value
                        // counts as in range, and a present value counts as out of range unless a
                        // check below passes it, which also applies when delta checking is
                        // disabled.
                        isDeltaCheckSdInCheckRange = !hasDeltaCheckSd;
                        isDeltaCheckCvInCheckRange = !hasDeltaCheckCv;
                        // isPassed only means that at least one of SD or CV exists. It does not
                        // mean a check has passed.
                        var isPassed = (hasDeltaCheckSd || hasDeltaCheckCv);

                        // Get parameter status.
                        IsParamInRange(dto, paramCheckGroup, out isParamInRange, out isParamInNormalRange, out isParamNormal);

                        // IsParamInRange runs for every model, but its results are used only when
                        // checks run here.
                        if (isDeltaCheckEnabled && isPassed)
                        {
                            if (hasDeltaCheckSd)
                            {
                                // The range result from IsParamInRange is passed with both the
                                // normal model and the abnormal group so that a model can be
                                // chosen for this parameter.
                                var deltaCheckModel = GetsParamDeltaCheckModel(dto, isParamInRange, normalDeltaCheckModel, abnormalDeltaCheckGroup);
                                // The first argument, true, marks the SD check. The CV check below
                                // passes false.
                                isDeltaCheckSdInCheckRange = IsParamDeltaCheckPass(true, deltaCheckSd, deltaCheckModel);
                            }

                            if (hasDeltaCheckCv)
                            {
                                var deltaCheckModel = GetsParamDeltaCheckModel(dto, isParamInRange, normalDeltaCheckModel, abnormalDeltaCheckGroup);
                                isDeltaCheckCvInCheckRange = IsParamDeltaCheckPass(false, deltaCheckCv, deltaCheckModel);
                            }
                        }

                        // For example, an SD of 2.0 that passes its check and no CV give (true,
                        // true, 2.0) for Abs and (false, true, 0) for Percent.
                        dto.DCResultDtoAbs = new DeltaCheckResultDto(hasDeltaCheckSd, isDeltaCheckSdInCheckRange, deltaCheckSdValue);
                        dto.DCResultDtoPercent = new DeltaCheckResultDto(hasDeltaCheckCv, isDeltaCheckCvInCheckRange, deltaCheckCvValue);
                    }
                }

                return lstAll;
            }
            finally
            {
                // Logs only when a specialist was present but its delta-check configuration was
                // incomplete.
                GenericLogger<TraceLogger>.RecordInfoIf(hasError, "ApplicationsHelper.CalculateDeltaCheckDto:fail, sample is {0}, tests is {1}, patient is {2}, specialist is {3}, options is {4}, deltaValues is {5}, paramCheckModel is {6}, abnormalDeltaCheckModel is {7}, normalDeltaCheckModel is {8}, paramCheckGroup is {9}, abnormalDeltaCheckGroup is {10}, hasError is {11}.", sample, tests, patient, specialist, options, deltaValues, paramCheckModel, abnormalDeltaCheckModel, normalDeltaCheckModel, paramCheckGroup, abnormalDeltaCheckGroup, hasError);
            }
        }

        /// <summary>
        /// Prepare a sampleHistory.<para/>
        /// This is thread Safe.
        /// </summary>
        /// <param name="sample"></param>
        /// <returns></returns>
        public static ISampleHistory PrepareSampleHistory(ISample sample)
        {
            // These are declared before the try block so the failure log can show how far the
            // method got.
            var identifier = string.Empty;
            ISampleHistoryRepository reROot = null;
            ISampleHistory queryhistory = null;
            ISampleHistory newhistory = null;
            var addRE = false;

            var isSuccess = false;
            try
            {
                if (sample == null)
                {
                    return null;
                }

                // A missing repository returns null, and the failure is logged.
                reROot = (ISampleHistoryRepository)RepositoryFactory.GetRepository(typeof(ISampleHistory));
                if (reROot == null)
                {
                    return null;
                }

                identifier = ((IEntityObjectRoot<string>)sample).Identifier;
                // The query and the create-and-add both run while this lock object is held.
                // Another caller locking the same object therefore cannot add a second history
                // between this query and this add.
                lock (((IReportPreparationService)ReportService.Instance).GetSampleLock(sample.SampleID))
                {
                    queryhistory = reROot.QuerySampleHistory(identifier);
                    // An existing history is returned as it is, and no new one is created.
                    if (null != queryhistory)
                    {
                        isSuccess = true;
                        return queryhistory;
                    }

                    newhistory = SampleHistoryFactory.Instance.Create(identifier);

                    addRE = reROot.Add(newhistory);

                    // If the repository refuses the new history, null is returned and logged, and
                    // the created history is dropped.
                    if (!addRE)
                    {
                        return null;
                    }

                    isSuccess = true;
                    return newhistory;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ApplicationHelper.PrepareSampleHistory:fail, sample is {0}, identifier is {1}, reps is {2}, queryhistory is {3}, newhistory is {4}, addres is {5}, isSuccess is {6}.", sample, identifier, reROot, queryhistory, newhistory, addRE, isSuccess);
                }
            }
        }

        /// <summary>
        /// This method add sample to database.<para/>
        /// 1. Insert into sample file. It means if the sample has be inserted,
        /// it would ignore the insert operation.<para/>
        /// 2. Analyze all tests and <para/>
        /// 3. save to the sampleHistory.
        /// </summary>
        /// <param name="sample">The sample's object graph.</param>
        /// <returns>Return the stored sample, or null on failure.</returns>
        public static ISample AddSample(ISample sample)
        {
            if (sample == null)
            {
                return null;
            }

            var isSuccess = false;
            RunRuleOptions options = null;
            ISampleHistoryRepository reROot = null;
            ISampleHistory history = null;
            var runRes = false;
            var addHistoryRes = false;
            var addSampleRes = false;

            try
            {
                // The whole lookup, rule run and store sequence runs while the lock object for
                // this sample ID is held.
                lock (((IReportPreparationService)ReportService.Instance).GetSampleLock(((IRuleProcessDataAccessor)sample).SampleInfo.SampleID))
                {
                    ISample slimSample = null;
                    // Background samples skip the lookup, so slimSample stays null and they always
                    // go through the new-sample path.
                    var isBG = SampleDataHelper.IsBackground(((IRuleProcessDataAccessor)sample).SampleInfo.SampleID);
                    var sampleRepository = (ISampleRepository)RepositoryFactory.GetRepository(typeof(ISample));
                    if (sampleRepository == null)
                    {
                        return null;
                    }

                    if (!isBG)
                    {
                        // The stored sample is looked up by the work day computed from the
                        // creation time, together with the sample ID and item type.
                        slimSample = sampleRepository.Query(WorkDayHelper.ComputeWorkDay(((IRuleProcessDataAccessor)sample).SampleInfo.CreateTime), ((IRuleProcessDataAccessor)sample).SampleInfo.SampleID,
                                ((IRuleProcessDataAccessor)sample).SampleInfo.ItemType);
                    }

                    if (slimSample == null)
                    {
                        // A fresh unit configuration is read for each new sample to build the rule
                        // options.
                        var currentUnit = ConfigProvider.New<CurrentParamUnitConfig>();
                        options = GetRunRuleOptions(currentUnit);

                        /// Run Rule like Analyze.
                        reROot = (ISampleHistoryRepository)RepositoryFactory.GetRepository(typeof(ISampleHistory));
                        if (reROot == null)
                        {
                            return null;
                        }
                        history = SampleHistoryFactory.Instance.Create(((IEntityObjectRoot<string>)sample).Identifier);

                        // Rules run for every valid report type. ToArray forces all runs before
                        // Any, so one success does not stop the other report types from running,
                        // and runRes is true if at least one run succeeded.
                        runRes = ReportTypeHelper.ValidReportTypes.Select(r => RuleRouteService.Instance.Run(r, (IRuleProcessAdapter)sample, (IHistoryAdapter)null, null,
                            history, options, ActiveSpecialistService.Instance.GetAutoAuditStartNodeId())).ToArray().Any(r => r);

                        // Short-circuiting && makes each step depend on the previous one. The
                        // history is added only after a successful rule run, routes only after the
                        // history was added, and the sample only after both.
                        addHistoryRes = runRes && reROot.Add(history);

                        addHistoryRes = addHistoryRes && AddRoute(history.Routes);

                        // Submission time, analyze history and history update run for each test,
                        // whether or not the history was added.
                        foreach (var test in sample.Tests)
                        {
                            AddSampleSubmissionTime(sample, history);
                            AddAnalyzeHistory(history, ReportTypeHelper.GetReport(test.Type), test.AnalyseInfo, false);

                            UpdateSampleHistory(history);
                        }

                        addSampleRes = addHistoryRes && sampleRepository.Add(sample);
                        // isSuccess is set only on this path, so a failed add here is logged.
                        isSuccess = addSampleRes;

                        // Null is returned when addSampleRes is false, and the failure is also
                        // logged.
                        return addSampleRes ? sample : null;
                    }

                    // The incoming sample's analyzer results are merged into the stored sample.
                    // Null results return null.
                    var latestResults = ReportService.Instance.ToAnalyzerResults(sample);
                    if (latestResults == null)
                    {
                        return null;
                    }

                    var reRun = false;
                    var tests = new List<ITest>();

                    // Match merges the results into the stored sample and passes back the tests it
                    // matched through tests.
                    slimSample.Match(latestResults, IsReportLatestResult(), out tests, out reRun);

                    //update sampleinfo
                    UpdateSample(slimSample, OperateType.Default);

                    //insert a new record to history
                    if (tests != null)
                    {
                        //---only update latest insert result which match 
                        history = PrepareSampleHistory(slimSample);
                        // Submission time comes from the incoming sample, but the history is
                        // prepared from the stored sample.
                        AddSampleSubmissionTime(sample, history);
                        AddAnalyzeHistory(history, tests);
                        UpdateSampleHistory(history);
                    }

                    // This path never sets isSuccess, so the finally block logs every return from
                    // it, including this one.
                    return slimSample;
                }
            }
            finally
            {
                // The log reads the creation time, sample ID and item type again from the incoming
                // sample's SampleInfo.
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ApplicationsHelper.AddSample:finished, analyzeTime is {0}, sampleID is {1}, ItemType is {2},runRes is {3}, addHistoryRes is {4}, isSuccess is {5}.", ((IRuleProcessDataAccessor)sample).SampleInfo.CreateTime.Date, ((IRuleProcessDataAccessor)sample).SampleInfo.SampleID, ((IRuleProcessDataAccessor)sample).SampleInfo.ItemType, runRes, addHistoryRes, isSuccess);
                }
            }
        }
    }
}
