/*
 * Feeds the active LIS connection with sample, QC and patient data, and stores what comes back.
 * Init subscribes private handlers to the active LIS's events, and Uninit removes them. When a
 * result is posted, OnResultPosting loads the sample and report, picks the tests the request names
 * and merges them into one set of parameters, alarms, graphs and analysis info. For third-party
 * scanning tests, the blood routine parameters are replaced by scanner-derived values when the
 * result is not confirmed. After sending, OnResultFinished records the transmit state and may move
 * the report to reported, while incoming responses get their gender code and out-of-range dates
 * normalised before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using static Quavito.Hematology.Logger.GenericLogger<Quavito.Hematology.Logger.TraceLogger>;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// LIS通信应用模块类。
    /// </summary>
    public class LisCommunicationApp
    {
        /// <summary>
        /// Eager singleton: the static initializer creates the only instance this class hands out,
        /// and Instance always returns that same object.
        /// </summary>
        private static LisCommunicationApp instance = new LisCommunicationApp();

        /// <summary>
        /// LIS通信应用模块实例。
        /// </summary>
        public static LisCommunicationApp Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 初始化。
        /// </summary>
        public void Init()
        {
            // Declared outside the try so the finally block can log whatever was reached, even
            // when a step throws.
            ILis lis = null;
            LisModel model = null;

            try
            {
                // Subscription runs first and reads the active LIS on its own; when no LIS is
                // active it returns quietly and the model stays null.
                RegisterLisEvents();
                lis = LisActivateService.Instance.ActiveLis;
                // The model is built only to get the communication settings, which are passed on
                // as the file-transfer proxy directory.
                model = (null == lis) ? null : new LisModel(lis);
                if (null != model)
                {
                    ApplicationsHelper.SetFileTransferProxyDirectory(model.CommunicationInfo);
                }
            }
            finally
            {
                // Logged on every exit, successful or not, with both values shown as null when no
                // LIS is active.
                RecordInfo("LisCommunicationApp.Init:finished, lis is {0}, model is {1}.", lis, model);
            }
        }

        /// <summary>
        /// 取消初始化。
        /// </summary>
        public void Uninit()
        {
            try
            {
                // Handlers are removed from whichever LIS is active at this moment, so for the
                // removal to match Init's subscriptions the same LIS must still be active.
                UnregisterLisEvents();
            }
            finally
            {
                RecordInfo("LisCommunicationApp.Uninit:finished.");
            }
        }

        /// <summary>
        /// Rebuilds the observation remark from the microscopy and morphology results and may set
        /// the suggest-recheck flag on sampleInfo. Both sampleInfo and reportObservationInfo are
        /// changed in place; the method returns early, without changes, for report types that
        /// cannot be micro-checked.
        /// </summary>
        private static void CorrectLisSampleInfoAndObservationInfo(
            ISample sample, IReport report, SampleInfo sampleInfo, ReportObservationInfo reportObservationInfo,
            string colon, string comma, Dictionary<string, string> micParaMultiDic, bool needReviseReexam)
        {
            if (!ReportTypeHelper.CanMicroCheck(report.Type)) { return; }

            StringBuilder stringBuilder = new StringBuilder();
            string microscopicCheckReslut = string.Empty;

            // Microscopy lines are written only when no current test has been micro-corrected, so
            // corrected values are not sent twice; morphology lines are written in either case.
            if (!report.CurrentTests.Exists(t => (t.IsMicroCorrected)))
            {
                #region 微镜检Remark

                for (int i = 0; i < sample.MicroCheckResult.Count; i++)
                {
                    // A result with text is parsed as a number and written with one decimal plus a
                    // percent sign, for example "12.34" gives "Name: 12.3%" followed by the comma
                    // and a newline; an empty or null result writes only the display name and
                    // colon.
                    if (null != sample.MicroCheckResult[i].Result && sample.MicroCheckResult[i].Result.ToString() != string.Empty)
                    {
                        // Names are looked up in micParaMultiDic by indexer, so every microscopy
                        // result name must be a key in that dictionary.
                        stringBuilder.Append(micParaMultiDic[sample.MicroCheckResult[i].Name] + colon + double.Parse(sample.MicroCheckResult[i].Result.ToString()).ToString("F1") + "%" + comma + Environment.NewLine);
                    }
                    else
                    {
                        stringBuilder.Append(micParaMultiDic[sample.MicroCheckResult[i].Name] + colon);
                    }
                }
                #endregion
            }

            for (int i = 0; i < sample.MorphologyCheckResult.Count; i++)
            {
                stringBuilder.Append(sample.MorphologyCheckResult[i].Name + colon + sample.MorphologyCheckResult[i].Result.ToString() + comma + Environment.NewLine);
            }
            // The existing remark is appended after the generated lines, so the trailing-separator
            // trim below only applies when the remark itself is empty or ends with a separator.
            microscopicCheckReslut = stringBuilder.ToString() + reportObservationInfo.Remark;

            // Strips one trailing separator. For example, "A: 1.0%,\r\nB: 2.0%,\r\n" with an empty
            // remark becomes "A: 1.0%,\r\nB: 2.0%". A text ending in a bare comma loses just that
            // comma.
            if (microscopicCheckReslut.EndsWith(comma + Environment.NewLine))
            {
                microscopicCheckReslut = microscopicCheckReslut.Remove(microscopicCheckReslut.LastIndexOf(comma + Environment.NewLine), (comma + Environment.NewLine).Length);
            }
            else if (microscopicCheckReslut.EndsWith(comma))
            {
                microscopicCheckReslut = microscopicCheckReslut.Remove(microscopicCheckReslut.LastIndexOf(comma), comma.Length);
            }

            reportObservationInfo.Remark = microscopicCheckReslut;
            // Only applies when the caller asks for it and the flag is not already set, so an
            // existing recheck suggestion is never cleared here.
            if (needReviseReexam && !sampleInfo.IsSuggestRecheck)
            {
                SuggestedReexamInfo suggestReexamInfo = sample.SuggestedReexamInfo;
                // With && binding tighter than ||, this reads as (a suggested re-exam with a
                // non-empty mode) or (more than one blood routine run); for example, RBTestCount 2
                // sets the flag even without any re-exam info.
                sampleInfo.IsSuggestRecheck = null != suggestReexamInfo && !string.IsNullOrEmpty(suggestReexamInfo.Mode) || sample.RBTestCount > 1;
            }
        }

        /// <summary>
        /// Merges the current-unit parameters of all given tests into the first test's collection,
        /// applies the shared LIS correction, then, when partial audit is on, applies the
        /// direct-transmit and sample-state rules. An empty test list yields a new, empty
        /// Parameters.
        /// </summary>
        private static Parameters GetDefaultLisParamters(List<ITest> tests, SampleState sampleState)
        {
            if (tests.Count > 0)
            {
                // The first test's collection is the accumulator, and later tests' parameters are
                // appended to it in list order.
                Parameters paramters = tests[0].ParametersInCurrentUnit;
                for (int i = 1; i < tests.Count; ++i)
                {
                    paramters.AddRange(tests[i].ParametersInCurrentUnit);
                }

                ApplicationsHelper.CorrecteLisParameters(paramters);
                PartialAuditConfig partialAuditConfig = ConfigProvider.ReadConfig<PartialAuditConfig>();
                // Without partial audit support, the corrected merged list is returned as is.
                if (null != partialAuditConfig && partialAuditConfig.IsSupportPartialAudit)
                {
                    // SetDirect to LIS
                    ServerTransmitConfig serverTransmitConfig = ConfigProvider.ReadConfig<ServerTransmitConfig>();
                    // When direct transmit is configured, the full list is sent no matter what
                    // state the sample is in.
                    if (null != serverTransmitConfig && serverTransmitConfig.TransmitInfo.DirectTransmit)
                    {
                        return paramters;
                    }

                    // Audited, completed, reported and voided states send the full list; for other
                    // states the status filter below runs.
                    switch (sampleState)
                    {
                        case SampleState.ManualAudited:     // 审核
                        case SampleState.UnCompletedAudited:        // 暂停
                        case SampleState.Completed:      // 完成
                        case SampleState.Reported:
                        case SampleState.AutoAudited:
                        case SampleState.UnCompletedReported:        // 作废
                            return paramters;
                    }
                    if (paramters.Exists(p => (p.Status & ParamObjectStatus.None) == ParamObjectStatus.None))
                    {
                        paramters.RemoveAll(p => (p.Status & ParamObjectStatus.None) != ParamObjectStatus.None);
                    }
                }
                return paramters;
            }

            return new Parameters();
        }

        /// <summary>
        /// 转换为LIS参数。
        /// </summary>
        /// <param name="tests">测试列表。</param>
        /// <param name="sampleState">样本状态。</param>
        /// <param name="report">结果列表。</param>
        /// <returns>LIS参数列表。</returns>
        private static Parameters GetLisParamters(List<ITest> tests, SampleState sampleState,
            IReport report)
        {
            // The scanning path is chosen only when a test is both third-party scanning and from
            // the slide-scanner instrument type; otherwise the default merge is used.
            bool hasThirdPartyScanningTest = tests.Any(
                t => (t.Type == TestType.ThirdPartyScanning && t.InstrumentType == InstrumentType.HemaSlideScanner));

            if (hasThirdPartyScanningTest)
            {
                return GetThirdPartyScanningLisParamters(tests, report);
            }

            return GetDefaultLisParamters(tests, sampleState);
        }

        /// <summary>
        /// Builds the LIS parameter list for scanner results. It starts from the report's current
        /// tests, not from the tests argument, keeps only the ordered blood routine parameters,
        /// then overlays the scanner values. Null intermediate results are replaced by empty lists,
        /// so the return value is never null.
        /// </summary>
        internal static Parameters GetThirdPartyScanningLisParamters(List<ITest> tests, IReport report)
        {
            Parameters defaultCommParams =
                Parameters.Create(report.CurrentTests.SelectMany(t => t.ParametersInCurrentUnit));
            if (null == defaultCommParams)
            {
                defaultCommParams = new Parameters();
            }

            Parameters extendBRParamsInCurrentUnit = GetBRExtendParamsInScanningCommToLis(defaultCommParams);
            if (null == extendBRParamsInCurrentUnit)
            {
                extendBRParamsInCurrentUnit = new Parameters();
            }

            // Only the first third-party scanning test is used; if it is not an
            // IThirdPartyScanningTest the cast gives null and the overlay step does nothing.
            IThirdPartyScanningTest thirdPartyScanningTest =
                tests.FirstOrDefault(t => (t.Type == TestType.ThirdPartyScanning)) as IThirdPartyScanningTest;

            FitCVParamsInScanningCommToLis(thirdPartyScanningTest, extendBRParamsInCurrentUnit);

            return extendBRParamsInCurrentUnit;
        }

        /// <summary>
        /// Keeps, in the order of the convertor's orderParameters list, the first parameter of each
        /// listed name found in the input. Parameters whose names are not in that list are dropped,
        /// and listed names with no match are skipped.
        /// </summary>
        private static Parameters GetBRExtendParamsInScanningCommToLis(Parameters defaultCommParams)
        {
            if (null == defaultCommParams)
            {
                return new Parameters();
            }
            Parameters brCommToLisParams = new Parameters();
            CellaVisionObjectConvertor.orderParameters.ToList().ForEach(orderParam =>
            {
                ParamObject paramObject = defaultCommParams.FirstOrDefault((defaultCommParam) =>
                    defaultCommParam.Name == orderParam.ParamName);
                if (null != paramObject)
                {
                    brCommToLisParams.Add(paramObject);
                }
            });
            return brCommToLisParams;
        }

        /// <summary>
        /// For each category in the category-to-blood-routine-parameter map, writes the scanner
        /// percentage into the matching blood routine parameter. This happens only when the WBC
        /// result is not confirmed and the analyse mode includes the CVWBC token. A null map means
        /// no changes.
        /// </summary>
        internal static void FitCVWBCClassifiedParamsInScanningCommToLis(IThirdPartyScanningTest thirdPartyScanningTest,
           Parameters extendBRParamsInCurrentUnit)
        {
            Dictionary<string, string> cellCategoryToRelatedCorrectBloodRoutineParamMap =
                ThirdPartyScanningCellCategoryTypes.GetCellCategoryToRelatedCorrectBloodRoutineParamMap();
            if (null == cellCategoryToRelatedCorrectBloodRoutineParamMap)
            {
                return;
            }
            IThirdPartyScanningWbcObservation wbcObservation =
                (null == thirdPartyScanningTest) ? null : thirdPartyScanningTest.ThirdPartyScanningWbcObservation;
            List<IThirdPartyScanningCellCategory> cellCategories =
               (null == wbcObservation) ? null : wbcObservation.Categories;
            // Missing WBC observation counts as not confirmed, and a missing test or analyse info
            // counts as no CVWBC support; in both of those cases existing results are kept.
            bool isConfirm = (null != wbcObservation) && wbcObservation.IsComfirmResult;
            // SplitMode splits the mode string into tokens, and this checks for an exact "CVWBC"
            // token among them.
            bool isHemaSupportCV = null != thirdPartyScanningTest
                && null != thirdPartyScanningTest.AnalyseInfo
                && AnalyzeModeWords.SplitMode(thirdPartyScanningTest.AnalyseInfo.AnalyseMode)
                    .Contains("CVWBC");
            foreach (var keyValuePair in cellCategoryToRelatedCorrectBloodRoutineParamMap)
            {
                string categoryName = keyValuePair.Key;
                string matchedBRParamName = keyValuePair.Value;
                // A category missing from the scanner result still reaches FitExtendBRParam with a
                // null measurement, which under CVWBC support gives a value of 0.0.
                IThirdPartyScanningCellCategory matchCategory =
                    (null == cellCategories) ? null :
                        cellCategories.FirstOrDefault(c => (c.Type == categoryName));
                ThirdPartyScanningCellCategoryMeasurement measurement =
                    (null == matchCategory) ? null : matchCategory.Measurement;
                FitExtendBRParam<ThirdPartyScanningCellCategoryMeasurement>(extendBRParamsInCurrentUnit,
                    matchedBRParamName, measurement, isConfirm, isHemaSupportCV, true);
            }
        }

        /// <summary>
        /// Applies the scanner's platelet estimate to the "Plt" parameter, using the estimate's
        /// validity in place of the mode check that the WBC path uses.
        /// </summary>
        private static void FitCVPltEstInScanningCommToLis(IThirdPartyScanningTest thirdPartyScanningTest,
            Parameters extendBRParamsInCurrentUnit)
        {
            IThirdPartyScanningPltObservation pltObservation =
                null == thirdPartyScanningTest ? null : thirdPartyScanningTest.ThirdPartyScanningPltObservation;
            ThirdPartyScanningPLTMophologyBasicInfo basicInfo =
                (null == pltObservation) ? null : pltObservation.BasicInfo;
            bool isConfirm = (null != pltObservation) && pltObservation.IsComfirmResult;
            bool isPltEstValid = ThirdPartyScanningPLTMophologyBasicInfo.IsPltEstValid(basicInfo);
            FitExtendBRParam<ThirdPartyScanningPLTMophologyBasicInfo>(extendBRParamsInCurrentUnit,
              "Plt", basicInfo, isConfirm, isPltEstValid, false);
        }

        /// <summary>
        /// Entry point for the scanner overlay: WBC categories are applied first and the platelet
        /// estimate second, and it does nothing if either argument is null.
        /// </summary>
        internal static void FitCVParamsInScanningCommToLis(IThirdPartyScanningTest thirdPartyScanningTest,
            Parameters extendBRParamsInCurrentUnit)
        {
            if ((null == thirdPartyScanningTest) || (null == extendBRParamsInCurrentUnit))
            {
                return;
            }

            FitCVWBCClassifiedParamsInScanningCommToLis(thirdPartyScanningTest, extendBRParamsInCurrentUnit);
            FitCVPltEstInScanningCommToLis(thirdPartyScanningTest, extendBRParamsInCurrentUnit);
        }

        /// <summary>
        /// Keeps the existing result when the WBC result is confirmed or CVWBC is not in the mode;
        /// that gives null when the parameter does not exist yet, so nothing is added. Otherwise it
        /// converts the category percentage from "%" into the parameter's unit, falling back to
        /// 0.0.
        /// </summary>
        private static object GetFitTargetValueOfWBCInCurrentUnit(ParamObject matchedBRParam,
            string matchedBRParamCurrentUnit, string matchedBRParamName,
            ThirdPartyScanningCellCategoryMeasurement measurement, bool isConfirm, bool isCVContainWBCClassifiedParam)
        {
            if (isConfirm || !isCVContainWBCClassifiedParam)
            {
                return (null == matchedBRParam) ? null : matchedBRParam.Result;
            }

            object defaultResult = 0.0;
            // For example, a missing measurement gives 0.0. A measurement of 12.5 % with a current
            // unit of "%" passes through the converter with the same source and target unit.
            return (null == measurement) ? defaultResult : UnitConvertor.UnitConvert(matchedBRParamName, "%",
                        matchedBRParamCurrentUnit, measurement.Percentage, defaultResult);
        }

        /// <summary>
        /// Unlike the WBC path, the fallback here is the existing result rather than 0.0. So a
        /// missing or invalid estimate never overwrites Plt, and a missing Plt parameter stays
        /// missing.
        /// </summary>
        private static object GetFitTargetValueOfPLTInCurrentUnit(ParamObject matchedBRParam,
           string matchedBRParamCurrentUnit, string matchedBRParamName,
           ThirdPartyScanningPLTMophologyBasicInfo basicInfo, bool isConfirm, bool isContainPltEst)
        {
            object defaultResult = (null == matchedBRParam) ? null : matchedBRParam.Result;
            if (isConfirm || !isContainPltEst)
            {
                return defaultResult;
            }

            // Converts the concentration from its own unit into Plt's current unit, and passes the
            // existing result as the converter's fallback.
            return (null == basicInfo) ? defaultResult : UnitConvertor.UnitConvert(matchedBRParamName,
                      basicInfo.ConcentrationUnit, matchedBRParamCurrentUnit, basicInfo.Concentration, defaultResult);
        }

        /// <summary>
        /// Sets one blood routine parameter by name, either overwriting the Result of an existing
        /// entry or adding a new entry. The measurement type is chosen by isWBCClassifiedResult,
        /// and the wrong type arrives as null because of the as casts.
        /// </summary>
        private static void FitExtendBRParam<T>(Parameters extendBRParamsInCurrentUnit, string matchedBRParamName,
            T measurement, bool isConfirm, bool isCVContainClassifiedParam, bool isWBCClassifiedResult)
        {
            Dictionary<string, string> currenctUnitsDic = UnitContext.Instance.CurrentParamUnit;

            ParamObject matchedBRParam =
                extendBRParamsInCurrentUnit.FirstOrDefault(p => p.Name == matchedBRParamName);
            // Unit precedence: the existing parameter's unit, then the configured current unit for
            // that name, then "%". For example, a missing parameter with no configured unit gets
            // "%".
            string matchedBRParamCurrentUnit = (null != matchedBRParam) ? matchedBRParam.Unit
                : currenctUnitsDic.ContainsKey(matchedBRParamName) ? currenctUnitsDic[matchedBRParamName] : "%";

            object targetValueOfCurrentUnit = null;
            if (isWBCClassifiedResult)
            {
                ThirdPartyScanningCellCategoryMeasurement measurementInTypeOfWBCClassified =
                    measurement as ThirdPartyScanningCellCategoryMeasurement;
                targetValueOfCurrentUnit =
                    GetFitTargetValueOfWBCInCurrentUnit(matchedBRParam, matchedBRParamCurrentUnit,
                    matchedBRParamName, measurementInTypeOfWBCClassified, isConfirm, isCVContainClassifiedParam);
            }
            else
            {
                ThirdPartyScanningPLTMophologyBasicInfo measurementInTypeOfPLT =
                    measurement as ThirdPartyScanningPLTMophologyBasicInfo;
                targetValueOfCurrentUnit =
                    GetFitTargetValueOfPLTInCurrentUnit(matchedBRParam, matchedBRParamCurrentUnit,
                    matchedBRParamName, measurementInTypeOfPLT, isConfirm, isCVContainClassifiedParam);
            }

            // A null target means "keep as is", so no entry is added or changed.
            if (null == targetValueOfCurrentUnit)
            {
                return;
            }

            if (null == matchedBRParam)
            {
                // New entries get the same value for result, original and reference result, no
                // flags, and empty range bounds, so they carry no high or low marking.
                extendBRParamsInCurrentUnit.Add(new ParamObject()
                {
                    Name = matchedBRParamName,
                    FullName = matchedBRParamName,
                    Result = targetValueOfCurrentUnit,
                    OrgResult = targetValueOfCurrentUnit,
                    RefResult = targetValueOfCurrentUnit,
                    Unit = matchedBRParamCurrentUnit,
                    Flag = ParamFlag.None,
                    OrgFlag = ParamFlag.None,
                    RefFlag = ParamFlag.None,
                    High = ParamConstValues.Instance.EmptyParamValue,
                    Low = ParamConstValues.Instance.EmptyParamValue,
                    Comment = string.Empty,
                    Status = ParamObjectStatus.None,
                });
            }
            else
            {
                // Only Result is replaced; OrgResult, flags and range of the existing parameter
                // stay as they were.
                matchedBRParam.Result = targetValueOfCurrentUnit;
            }
        }

        /// <summary>
        /// Returns the user-defined parameters to send with a blood routine report. A custom
        /// parameter qualifies when any instrument parameter it relates to is produced by a matched
        /// test that supports custom-parameter communication. Every guard that fails gives an empty
        /// list, never null.
        /// </summary>
        private static List<CustomParamObject> GetLisCustomParamters(ReportType reportType, List<ITest> tests, List<CustomParamObject> customParams)
        {
            if (reportType != ReportType.BloodRoutine)
            {
                return new List<CustomParamObject>();
            }

            List<ITest> testWithCalParams = tests == null ? null : tests.Where(p => TestTypeHelper.IsSupportCustomParamCommunication(p.Type) && p.State == ResultType.Matched).ToList();
            if (testWithCalParams == null || testWithCalParams.Count <= 0)
            {
                return new List<CustomParamObject>(); 
            }

            if (customParams == null || customParams.Count <= 0)
            {
                return new List<CustomParamObject>(); 
            }

            UserCustomParamConfig config = ConfigProvider.ReadConfig<UserCustomParamConfig>();
            if (config == null || !config.IsCommunicate2Lis)
            {
                return new List<CustomParamObject>(); 
            }

            // Only names are collected, from each qualifying test's Parameters, for the membership
            // test below; duplicates are harmless because only Contains is used.
            List<string> calParams = new List<string>();
            testWithCalParams.ForEach(p=>
                calParams.AddRange(p.Parameters.Select(m=>m.Name))
                );

            if (calParams.Count <= 0)
            {
                return new List<CustomParamObject>(); 
            }

            // 客户自定义参数关联的仪器参数只要包含计算参数之一即可
            List<CustomParamObject> cusomParamsWithCalParams = new List<CustomParamObject>();
            foreach (CustomParamObject customParam in customParams)
            {
                List<string> relationParams = customParam.FindRelatedInstrumentParam();
                if (relationParams.Any(p => calParams.Contains(p)))
                {
                    cusomParamsWithCalParams.Add(customParam);
                }
            }

            return cusomParamsWithCalParams;
        }

        /// <summary>
        /// 转换为LIS异常报警。
        /// </summary>
        /// <param name="tests">测试列表。</param>
        /// <returns>LIS异常报警列表。</returns>
        private static AbnormalAlarm GetLisAbnormalAlarm(List<ITest> tests)
        {
            // Alarms of later tests are joined into the first test's FlagAlarms object, which is
            // returned; an empty list gives a new AbnormalAlarm.
            if (tests.Count > 0)
            {
                AbnormalAlarm abnormalAlarm = tests[0].FlagAlarms;
                for (int i = 1; i < tests.Count; ++i)
                {
                    abnormalAlarm.SetAlarms(
                        AbnormalAlarm.Join(abnormalAlarm.GetAlarms(), tests[i].FlagAlarms.GetAlarms()));
                }
                return abnormalAlarm;
            }

            return new AbnormalAlarm();
        }

        /// <summary>
        /// 转换为LIS图图形数据。
        /// </summary>
        /// <param name="tests">测试列表。</param>
        /// <returns>LIS图形数据。</returns>
        private static GraphData GetLisGraphData(List<ITest> tests)
        {
            GraphData graphData = null;
            // Graphs come only from the first main test; when no test is a main test, an empty
            // GraphData is sent.
            ITest mainTest = tests.FirstOrDefault(t => TestTypeHelper.IsMainTest(t.Type));
            if (null != mainTest)
            {
                graphData = mainTest.GraphData;
            }
            else
            {
                graphData = new GraphData();
            }

            return graphData;
        }

        /// <summary>
        /// 转换为LIS分析信息对象。
        /// </summary>
        /// <param name="tests">测试对象列表。</param>
        /// <returns>LIS分析信息对象。</returns>
        private static AnalyseInfo GetLisAnalyzeInfo(List<ITest> tests)
        {
            if (tests.Count > 0)
            {
                ITest mainTest = tests.FirstOrDefault(t => TestTypeHelper.IsMainTest(t.Type));
                AnalyseInfo mainAnalyseInfo = null == mainTest ? null : (AnalyseInfo)mainTest.AnalyseInfo;

                ITest crpTest = tests.FirstOrDefault(t => t.Type == TestType.Crp);
                CrpAnalyseInfo crpTestInfo = null == crpTest ? null : (CrpAnalyseInfo)crpTest.AnalyseInfo;

                // When no main test exists, the descriptive fields come from the first test's info
                // while the record itself starts as a new AnalyseInfo.
                AnalyseInfoBase analyseInfoBase = (null != mainAnalyseInfo) ? mainAnalyseInfo : tests[0].AnalyseInfo;
                CountChannelType countChannel = CountChannelType.Crp1;
                if (null != crpTestInfo)
                {
                    countChannel = crpTestInfo.CountChannel;
                }

                AnalyseInfo analyseInfo = (null == mainAnalyseInfo) ? new AnalyseInfo() : (AnalyseInfo)mainAnalyseInfo.Clone();
                // Every test contributes its mode, so a blood routine plus CRP upload reports the
                // combined mode string.
                analyseInfo.AnalyseMode = AnalyzeModeWords.JoinMode(tests.Select(t => t.AnalyseInfo.AnalyseMode).ToArray());
                analyseInfo.AnalyseTime = (analyseInfoBase == null) ? (DateTime?)null : analyseInfoBase.AnalyseTime;
                analyseInfo.InstrumentName = (analyseInfoBase == null) ? string.Empty : analyseInfoBase.InstrumentName;
                analyseInfo.InstrumentSerialNo = (analyseInfoBase == null) ? string.Empty : analyseInfoBase.InstrumentSerialNo;
                analyseInfo.LaboratoryName = (analyseInfoBase == null) ? string.Empty : analyseInfoBase.LaboratoryName;
                // Reagents are always sent as an empty list, even when the cloned main info had
                // some.
                analyseInfo.Reagents = new List<ReagentObject>();
                analyseInfo.Tester = (analyseInfoBase == null) ? string.Empty : analyseInfoBase.Tester;
                analyseInfo.RackID = (analyseInfoBase == null) ? (int?)null : analyseInfoBase.RackID;
                analyseInfo.TubeID = (analyseInfoBase == null) ? (int?)null : analyseInfoBase.TubeID;
                analyseInfo.RackCode = (analyseInfoBase == null) ? string.Empty : analyseInfoBase.RackCode;
                analyseInfo.RackIdentifier = (analyseInfoBase == null) ? string.Empty : analyseInfoBase.RackIdentifier;
                analyseInfo.CountChannel = countChannel;
                analyseInfo.BloodMode = (null == analyseInfoBase) ? BloodMode.WholeBlood : analyseInfoBase.BloodMode;
                analyseInfo.SampleMode = (null == analyseInfoBase) ? SampleMode.None : analyseInfoBase.SampleMode;

                return analyseInfo;
            }

            return new AnalyseInfo();
        }

        #region LIS事件处理
        /// <summary>
        /// 注册LIS事件。
        /// </summary>
        private void RegisterLisEvents()
        {
            ILis activeLis = null;
            // Starts false and is set only after all nine subscriptions succeed. An early return
            // for a missing LIS therefore also writes the failure log.
            bool isAllSuccess = false;

            try
            {
                activeLis = LisActivateService.Instance.ActiveLis;
                if (null == activeLis)
                {
                    return;
                }

                // Each handler is subscribed once per call, so calling this twice would make every
                // event fire its handler twice.
                activeLis.ResponseFitting += OnResponseFitting;
                activeLis.ResultPosting += OnResultPosting;
                activeLis.ResultPosted +=OnResultPosted;
                activeLis.QCResultPosting += OnQCResultPosting;
                activeLis.QCResultPosted += OnQCResultPosted;
                activeLis.ResultFinished += OnResultFinished;
                activeLis.Requested += OnRequested;
                activeLis.SerialNoUsageCheck += OnLisSerialNoUsageCheck;
                activeLis.UsingStateChanged += OnUsingStateChanged;
                isAllSuccess = true;
            }
            finally
            {
                // Logs only on failure or when no LIS is active; a full success writes nothing.
                RecordInfoIf(!isAllSuccess, "LisCommunicationApp.RegisterLisEvents:fail, lis is {0}.", activeLis);
            }
        }

        /// <summary>
        /// 撤销注册LIS事件。
        /// </summary>
        private void UnregisterLisEvents()
        {
            ILis activeLis = null;
            bool isAllSuccess = false;

            try
            {
                activeLis = LisActivateService.Instance.ActiveLis;
                if (null == activeLis)
                {
                    return;
                }

                // The set of handlers must stay in step with RegisterLisEvents, or a handler would
                // remain attached after Uninit.
                activeLis.ResponseFitting -= OnResponseFitting;
                activeLis.ResultPosting -= OnResultPosting;
                activeLis.ResultPosted -= OnResultPosted;
                activeLis.QCResultPosting -= OnQCResultPosting;
                activeLis.QCResultPosted -= OnQCResultPosted;
                activeLis.ResultFinished -= OnResultFinished;
                activeLis.Requested -= OnRequested;
                activeLis.SerialNoUsageCheck -= OnLisSerialNoUsageCheck;
                activeLis.UsingStateChanged -= OnUsingStateChanged;
                isAllSuccess = true;
            }
            finally
            {
                RecordInfoIf(!isAllSuccess, "LisCommunicationApp.UnregisterLisEvents:fail, lis is {0}.", activeLis);
            }
        }

        /// <summary>
        /// 处理LIS响应拟合事件。
        /// </summary>
        /// <param name="sender">事件发送者。</param>
        /// <param name="e">事件参数。</param>
        private void OnResponseFitting(object sender, LisResponseFittingEventArgs e)
        {
            // Gender is normalised before the dates are checked; the two steps change different
            // fields and do not depend on each other.
            FittingGender(e.Response);
            FittingInvalidDateField(e.Response);
        }

        /// <summary>
        /// 处理LIS结果提交事件。
        /// </summary>
        /// <param name="sender">事件发送者。</param>
        /// <param name="e">事件参数。</param>
        private void OnResultPosting(object sender, LisResultPostingEventArgs e)
        {
            // Declared before the try so the failure log can show how far the handler got.
            ISample sample = null;
            IReport report = null;
            int testCount = 0;
            ITest crpTest = null;
            CrpCorrectInfo crpCorrectInfo = null;
            ITest correctingTest = null;
            bool isTransCrpCorrectingInfo = false;

            bool isAllSuccess = false;

            try
            {
                LisPostResultRequest request = e.Request;
                // Only tests whose identifiers are in the request's minor identifiers are sent; a
                // missing sample, missing report or no matching test returns with nothing filled
                // in, and the failure log is written.
                sample = ApplicationsHelper.QuerySample(request.ResultMajorIdentifier);
                report = (null == sample) ? null : sample.GetReport(request.ReportType);
                List<ITest> tests = (null == report) ? null : report.Tests;
                List<ITest> uploadingTests = (tests == null) ? new List<ITest>() :
                    tests.Where(t => request.ResultMinorIdentifiers.Contains(t.Identifier)).ToList();

                testCount = uploadingTests.Count;
                if ((null == sample) || (null == report) || (0 == testCount))
                {
                    return;
                }

                // Not thread-safe and created per call; the history is queried once, the first
                // time either GetRouteResult or GetMessages reads Value.
                Lazy<ISampleHistory> lazyHistory = new Lazy<ISampleHistory>(() => ApplicationsHelper.QuerySampleHistory(sample), false);
                crpTest = uploadingTests.FirstOrDefault(t => t.Type == TestType.Crp);
                crpCorrectInfo = (null == crpTest) ? null : crpTest.CorrectInfo;

                // Localised separators used to build the observation remark.
                string colon = ResManager.GetString("IDS_COLON"); ;
                string comma = ResManager.GetString("IDS_COMMA"); ;
                Dictionary<string, string> micParaMultiDic = ApplicationsHelper.GetMicParaMultiDic();
                // The remark and recheck edits are made on these new SampleInfo and
                // ReportObservationInfo objects, which are then sent, instead of the objects held
                // by the sample.
                SampleInfo sampleInfo = new SampleInfo(sample.SampleInfo);
                ReportObservationInfo reportObservationInfo = new ReportObservationInfo(report.ObservationInfo);
                // Recheck revision is requested only for direct transmit uploads that include a
                // blood routine test.
                CorrectLisSampleInfoAndObservationInfo(sample, report, sampleInfo, reportObservationInfo,
                    colon, comma, micParaMultiDic, e.Request.IsDirectTransmit && uploadingTests.Exists(t => TestType.BloodRoutine == t.Type));

                e.SampleInfo = sampleInfo;
                e.ReportObservationInfo = reportObservationInfo;
                e.PatientInfo = sample.PatientInfo;
                e.ReportAuditInfo = report.AuditInfo;
                // Analysis info is filled before the expand info because its InstrumentType is
                // read for the graph data types further down.
                e.AnalyzeInfo = GetLisAnalyzeInfo(uploadingTests);
                e.Parameters = GetLisParamters(uploadingTests, report.State, report);
                e.Alarms = GetLisAbnormalAlarm(uploadingTests);
                e.GraphData = GetLisGraphData(uploadingTests);
                e.FormattingParam = ApplicationsHelper.GetsAnalyzerResultFormattingParam();
                e.WorkDay = WorkDayHelper.ComputeWorkDay(sample.SampleInfo.CreateTime);
                // Background samples and direct-transmit QC samples are never marked validated,
                // whatever the request says.
                bool isValidate = !sample.IsBackground && !ApplicationsHelper.IsDirectTransmitQCSample(sample.SampleInfo.SampleID);
                e.SampleExpandInfo = new SampleExpandInfo()
                {
                    IsValidated = isValidate && request.IsValidated,
                };
                FillParameterGroups(uploadingTests, e.SampleExpandInfo);
                e.SampleExpandInfo.RouteResult = GetRouteResult(sample, report.Type, lazyHistory);
                e.SampleExpandInfo.AutoAuditMessages = GetMessages(lazyHistory, sample, uploadingTests);
                e.SampleExpandInfo.GraphDataType = InstrumentService.Instance.GetGraphDataTypes(
                    new List<InstrumentType>() { e.AnalyzeInfo.InstrumentType }, new List<ReportType>() { request.ReportType });
                e.SampleExpandInfo.LisTestID = (null == crpCorrectInfo) ? string.Empty : crpCorrectInfo.LisTestIdentifier;
                e.SampleExpandInfo.IsTransmitRecheckResult = IsTransmitRecheckResultToLis(report.Type);
                e.SampleExpandInfo.HemaSelectedWbcGraphs = GetHemaSelectedWbcGraphs(uploadingTests);
                e.SampleExpandInfo.SpecialistPromptMessages = GetSpecialistMessages(sample, report.Type);
                e.SampleExpandInfo.CustomParameters = GetLisCustomParamters(report.Type, uploadingTests, sample.CustomParamResult);
                e.SampleExpandInfo.ThirdPartyScanningCommInfo =
                    this.GetThirdPartyScanningCommToLisInfo(
                    uploadingTests.FirstOrDefault(t => (t.Type == TestType.ThirdPartyScanning))
                   as IThirdPartyScanningTest);
                // The SAA channel is read from the SAA test's own analysis info, while
                // AnalyzeInfo.CountChannel above comes from the CRP test.
                e.SampleExpandInfo.SAACountChannel = GetSaaCountChannel(uploadingTests);
                // 若LIS直接设置样本优先，则需要将LIS传过来的稀释试验结果填充到e中
                ServerTransmitConfig serverTransmitConfig = ConfigProvider.ReadConfig<ServerTransmitConfig>();
                // With no server transmit config, the CRP correction step is skipped.
                isTransCrpCorrectingInfo = null != serverTransmitConfig
                    && serverTransmitConfig.TransmitInfo.ReceivingSampleResultFromLIS;
                if (isTransCrpCorrectingInfo)
                {
                    ITest wbcRbcPltTest = uploadingTests.FirstOrDefault(
                       t => (t.Type == TestType.BloodRoutine));
                    string correctingBloodTestIdentifier =
                        (null == crpCorrectInfo) ? string.Empty : crpCorrectInfo.TestIdentifier;
                    // The correcting blood test is searched in all report tests, not only the
                    // uploaded ones, because it may not be part of this upload.
                    correctingTest = string.IsNullOrEmpty(correctingBloodTestIdentifier)
                        ? null : tests.FirstOrDefault(t => (t.Identifier == correctingBloodTestIdentifier));

                    // Its parameters are appended only when the upload has no blood routine test
                    // of its own, so blood routine values are not sent twice.
                    if (null == wbcRbcPltTest && null != correctingTest)
                    {
                        e.Parameters.AddRange(correctingTest.ParametersInCurrentUnit);
                    }
                }

                isAllSuccess = true;
            }
            finally
            {
                RecordInfoIf(!isAllSuccess,
                    "LisCommunicationApp.OnResultPosting:fail, sender is {0}, e is {1}, testCount is {2}, crptest is {3}, crpCorrectInfo is {4}, correctingTest is {5}," +
                    "isTransCrpCorrectingInfo is{6}",
                    sender, e, testCount, crpTest, crpCorrectInfo, correctingTest, isTransCrpCorrectingInfo);
            }
        }

        /// <summary>
        /// Returns graph data for the selected WBC frames of the first third-party scanning test; a
        /// missing list, missing test or wrong test type gives an empty list.
        /// </summary>
        private List<HemaGraphData> GetHemaSelectedWbcGraphs(List<ITest> tests)
        {
            if (null == tests)
            {
                return new List<HemaGraphData>();
            }

            ITest hemaTest = tests.FirstOrDefault(
                t => (t.Type == TestType.ThirdPartyScanning));
            if (null == hemaTest)
            {
                return new List<HemaGraphData>();
            }

            IThirdPartyScanningTest thirdPartyScanningTest =
                hemaTest as IThirdPartyScanningTest;
            if (null == thirdPartyScanningTest)
            {
                return new List<HemaGraphData>();
            }

            return GetHemaSelectedGraphDatas(thirdPartyScanningTest);
        }

        /// <summary>
        /// Pairs each selected frame that has an image with the first cell category whose FrameIds
        /// contain that frame's identifier, and converts the category type to its LIS id. The break
        /// gives each frame at most one graph, and frames that are in no category are left out.
        /// </summary>
        private List<HemaGraphData> GetHemaSelectedGraphDatas(IThirdPartyScanningTest hemaTest)
        {
            if (null == hemaTest)
            {
                return new List<HemaGraphData>();
            }

            IThirdPartyScanningWbcObservation wbcOb =
                hemaTest.ThirdPartyScanningWbcObservation;
            if (null == wbcOb)
            {
                return new List<HemaGraphData>();
            }

            List<IThirdPartyScanningCellCategory> cellCategories =
                hemaTest.ThirdPartyScanningWbcObservation.Categories;
            if (null == cellCategories)
            {
                return new List<HemaGraphData>();
            }

            List<IThirdPartyScanningFrame> hemaFrames = this.GetSelectedHemaFrames(hemaTest);
            if (hemaFrames.Count <= 0)
            {
                return new List<HemaGraphData>();
            }

            List<HemaGraphData> hemaGraphDatas = new List<HemaGraphData>();
            foreach (IThirdPartyScanningFrame frame in hemaFrames)
            {
                if (null == frame)
                {
                    continue;
                }

                ThirdPartyScanningFrameImage image = frame.Image;
                if (null == image)
                {
                    continue;
                }

                foreach (IThirdPartyScanningCellCategory cellCategory in cellCategories)
                {
                    if (null == cellCategory)
                    {
                        continue;
                    }

                    List<string> frameIds = cellCategory.FrameIds;
                    if (null != frameIds && frameIds.Contains(frame.Identifier))
                    {
                        hemaGraphDatas.Add(new HemaGraphData(image,
                            ReportService.Instance.ConvertHemaCellCategoryEnumToLisId(cellCategory.Type)));
                        break;
                    }
                }
            }

            return hemaGraphDatas;
        }

        /// <summary>
        /// Selection is decided only by the frame state; a null frame list gives an empty result.
        /// </summary>
        private List<IThirdPartyScanningFrame> GetSelectedHemaFrames(IThirdPartyScanningTest hemaTest)
        {
            if (null == hemaTest)
            {
                return new List<IThirdPartyScanningFrame>();
            }

            List<IThirdPartyScanningFrame> wbcFrames = hemaTest.ThirdPartyScanningWbcFrames;
            if (null == wbcFrames)
            {
                return new List<IThirdPartyScanningFrame>();
            }

            return wbcFrames.Where(
                frame => frame.State == ThirdPartyScanningFrameState.Selected).ToList();
        }

        /// <summary>
        /// Recheck results are flagged for transmission only for blood routine reports.
        /// </summary>
        private bool IsTransmitRecheckResultToLis(ReportType reportType)
        {
            if (reportType == ReportType.BloodRoutine)
            {
                return true;
            }

            return false;
        }

        private void FillParameterGroups(List<ITest> tests, SampleExpandInfo sei)
        {
            // Report, research and other parameter groups are all taken from the uploaded tests,
            // so they match the tests in this upload.
            sei.ReportParameters = InstrumentService.Instance.GetParams(tests, ParamUseType.RePort);
            sei.ResearchParameters = InstrumentService.Instance.GetParams(tests, ParamUseType.Research);
            sei.OtherParameters = InstrumentService.Instance.GetOtherParams(tests);
        }

        /// <summary>
        /// Maps the sample's auto-audit route to the text sent to the LIS, and only for blood
        /// routine reports; an invalid sample is always "Review".
        /// </summary>
        private string GetRouteResult(ISample sample, ReportType reportType, Lazy<ISampleHistory> lazyHistory)
        {
            if (ReportType.BloodRoutine != reportType)
            {
                return string.Empty;
            }

            if (sample.IsInvalid)
            {
                return "Review";
            }

            ISampleHistory sampleHistory = lazyHistory.Value;
            HistoryRoute routeInfo;
            // With no history the sample counts as auto-audited; otherwise the recorded route
            // decides the result, and its route detail is not used.
            RouteResult res = (null == sampleHistory) ? RouteResult.AutoAudit : sampleHistory.GetAutoAuditHistoryRoute(out routeInfo);
            // An auto-audited result can still gain flags: a pending SAA test item adds
            // microscopic audit, and more than one blood routine run adds rerun.
            if (RouteResult.AutoAudit == res)
            {
                TestItems testItems = sample.RemainTestItemsInfo;
                string remainTestItemsString = (null == testItems) ? string.Empty : testItems.RemainTestItemsString;
                bool hasSAAMode = AnalyzeModeWords.HasMode(remainTestItemsString, AnalyzeModeGroup.Saa);
                bool hasRBRetest = sample.RBTestCount > 1;
                // OR-ing AutoAudit in the false case leaves res as it was. For example, SAA
                // pending and RBTestCount 2 give both flags, and the checks below return
                // "Microscopic + Re-exam".
                res = res | (hasSAAMode ? RouteResult.MicroAudit : RouteResult.AutoAudit);
                res = res | (hasRBRetest ? RouteResult.Rerun : RouteResult.AutoAudit);
            }

            if (RouteResult.AutoAudit == res)
            {
                return "Auto Validation OK";
            }

            if (RouteResult.ManualAudit == res)
            {
                return "Review";
            }

            // The combined case is tested before either single flag, so a route with both flags is
            // never reported as only one of them.
            if (((RouteResult.MicroAudit & res) == RouteResult.MicroAudit)
                && ((RouteResult.Rerun & res) == RouteResult.Rerun))
            {
                return "Microscopic + Re-exam";
            }

            if ((RouteResult.MicroAudit & res) == RouteResult.MicroAudit)
            {
                return "Microscopic";
            }

            if ((RouteResult.Rerun & res) == RouteResult.Rerun)
            {
                return "Re-exam";
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the audit rule messages for the uploaded tests' history routes; no history or no
        /// matching route gives an empty list.
        /// </summary>
        private List<string> GetMessages(Lazy<ISampleHistory> lazyHistory, ISample sample, List<ITest> tests)
        {
            ISampleHistory sampleHistory = lazyHistory.Value;
            List<string> identifiers = tests.Select(t => t.Identifier).ToList();
            List<HistoryRoute> historyList = null == sampleHistory ?
                new List<HistoryRoute>() : sampleHistory.GetMatchedHistoryRoute(identifiers);
            if (null == historyList || historyList.Count == 0)
            {
                return new List<string>();
            }
            return RouteRuleHistoryHelper.GetHistoryRuleMessage(sample, historyList);
        }

        /// <summary>
        /// For blood routine reports, the sample's own SpecialistPrompt list is returned as is.
        /// </summary>
        private List<string> GetSpecialistMessages(ISample sample, ReportType reportType)
        {
            if (reportType != ReportType.BloodRoutine)
            {
                return new List<string>();
            }

            return sample.SpecialistPrompt;
        }

        /// <summary>
        /// Gives null when there is no scanning test or its instrument type is None; otherwise
        /// fills a scanner result through ReportService and copies its WBC, RBC and PLT parts
        /// together with the sign and comment data.
        /// </summary>
        private ThirdPartyScanningCommToLisInfo GetThirdPartyScanningCommToLisInfo(
            IThirdPartyScanningTest thirdPartyScanningTest)
        {
            if (null == thirdPartyScanningTest)
            {
                return null;
            }

            if (InstrumentType.None
                == thirdPartyScanningTest.InstrumentType)
            {
                return null;
            }

            AnalyzerThirdPartyScanningResult hemaScanningResult =
                new AnalyzerThirdPartyScanningResult();
            ReportService.Instance.FillThirdPartyScanningResult(thirdPartyScanningTest,
                hemaScanningResult);

            return new ThirdPartyScanningCommToLisInfo()
            {
                SignOperator = thirdPartyScanningTest.SignOperator,
                SignTime = thirdPartyScanningTest.SignTime,
                ResultComment = thirdPartyScanningTest.ResultComment,
                ScanningModeExtraNumber =
                    (null != thirdPartyScanningTest.AnalyseInfo
                    && thirdPartyScanningTest.AnalyseInfo.AnalyseMode.Contains(
                    "CVWBC")) ?
                    thirdPartyScanningTest.ScanningModeExtraNumber : (int?)null,
                ThirdPartyScanningWbcResult = hemaScanningResult.ThirdPartyScanningWbcResult,
                ThirdPartyScanningRbcResult = hemaScanningResult.ThirdPartyScanningRbcResult,
                ThirdPartyScanningPltResult = hemaScanningResult.ThirdPartyScanningPltResult,
            };
        }

        /// <summary>
        /// Defaults to Crp1 when there are no tests, no SAA test or no AnalyseInfo on it.
        /// </summary>
        private CountChannelType GetSaaCountChannel(List<ITest> tests)
        {
            if (null == tests || tests.Count <= 0)
            {
                return CountChannelType.Crp1;
            }

            ITest test = tests.FirstOrDefault(p => p.Type == TestType.SAA);
            AnalyseInfo analyseInfo = (null == test) ? null : (AnalyseInfo)test.AnalyseInfo;
            return (null == analyseInfo) ? CountChannelType.Crp1 : analyseInfo.CountChannel;
        }

        private void OnResultPosted(object sender, LisResultPostedEventArgs e)
        {
        }

        /// <summary>
        /// 处理LIS结果完成事件。
        /// </summary>
        /// <param name="sender">事件发送者。</param>
        /// <param name="e">事件参数。</param>
        private void OnResultFinished(object sender, LisResultPostedEventArgs e)
        {
            ISample sample = null;
            List<ITest> uploadingTests = null;
            bool isSuccess = false;
            bool updateRes = false;
            bool commResult = false;
            bool isSetBatchReport = false;

            try
            {
                LisPostResultRequest request = e.Request;
                // An empty result list is logged here and treated as success, so the failure log
                // in finally stays silent.
                if (null == request.CommRes || 0 == request.CommRes.Count)
                {
                    RecordInfo("LisCommunicationApp.OnResultFinished: comRes is null or empty, request is {0}.", request);
                    isSuccess = true;
                    return;
                }

                // Only the last communication result counts; earlier entries, such as failed
                // retries, do not affect the stored state.
                commResult = request.CommRes[request.CommRes.Count - 1];

                sample = ApplicationsHelper.QuerySample(request.ResultMajorIdentifier);
                IReport report = (null == sample) ? null : sample.GetReport(request.ReportType);
                List<ITest> tests = (null == report) ? null : report.Tests;
                uploadingTests = (null == tests) ? new List<ITest>() :
                    tests.Where(t => request.ResultMinorIdentifiers.Contains(t.Identifier)).ToList();
                
                if ((null == sample) || (null == report) || (0 == uploadingTests.Count))
                {
                    return;
                }

                // The transmit state is stored on the sample's uploaded tests before any report
                // state change, and both are saved together by UpdateSample below.
                SampleOperateService.Instance.SetSampleTransmitState(sample, uploadingTests, commResult);

                // 判断是否设置批量报告状态，条件是样本报告状态为WaitingForReport状态
                // 且是样本发送LIS处理完成后更新样本状态
                if (!request.IsDirectTransmit)
                {
                    if (commResult)
                    {
                        SampleState preSampleState = report.State;
                        if (SampleStateHelper.IsWaitingForReport(preSampleState))
                        {
                            isSetBatchReport = sample.SetsReport(report.Type);
                        }
                    }
                }

                // The handler's success equals the save result, so a failed save writes the
                // failure log.
                updateRes = ApplicationsHelper.UpdateSample(sample, OperateType.Default);
                isSuccess = updateRes;
            }
            finally
            {
                RecordInfoIf(!isSuccess, "LisCommunicationApp.OnResultFinished:fail, sender is {0}, e is {1}, sample is {2}, test is {3}, isSuccess is {4}, updateRes is {5}, commResult is {6}, setReportRes is {7}.", sender, e, sample, uploadingTests, isSuccess, updateRes, commResult, isSetBatchReport);
            }
        }

        /// <summary>
        /// 处理LIS质控结果提交事件。
        /// </summary>
        /// <param name="sender">事件发送者。</param>
        /// <param name="e">事件参数。</param>
        private void OnQCResultPosting(object sender, LisQCResultPostingEventArgs e)
        {
            IQCBatchBase batch = null;
            IQCChannel channel = null;
            IQCPoint point = null;
            IQCTest test = null;

            bool isAllSuccess = false;

            try
            {
                LisPostQCResultRequest request = e.Request;
                // The QC point is found through batch, channel, point and the point's first test;
                // any missing link returns without a result and writes the failure log.
                batch = ApplicationsHelper.QueryQCBatch(request.QCType, request.ResultMajorIdentifier);
                channel = (null == batch) ? null : batch.Channels.FirstOrDefault((c) => (c.Type == request.Channel));
                point = (null == channel) ? null : channel.FindPoint(request.ResultMinorIdentifier);
                test = (null == point) ? null : point.Tests.FirstOrDefault();
                if ((null == batch) || (null == channel) || (null == point) || (null == test))
                {
                    return;
                }

                IIVD ivd = AnalyzerActivateService.Instance.GetIVD(batch);
                // A missing IVD is treated as not part of an auto system.
                bool isAutoSystem = (null != ivd) && ivd.Owner.IsAutoSystem;
                QualityInfo qualityInfo = QCOperateService.Instance.GetQualityInfo(batch, ivd, request.QCType);
                QCResultInfo testInfo = new QCResultInfo();
                testInfo.Tester = test.Operater;
                testInfo.TestTime = test.TestTime;
                Parameters params2Lis = test.ResultsInCurrentUnit;
                // Old ranges are cleared before the channel's non-empty reference limits are
                // filled in, so no range left over from the test data is sent.
                QCHelper.ClearRange(params2Lis);
                QCHelper.FillRange(channel.NonEmptyRefLimitsInCurrentUnit, params2Lis);
                ApplicationsHelper.CorrecteLisParameters(params2Lis);
                testInfo.TestParameters = params2Lis;
                // Setting e.Result is what hands the QC data to the LIS; it stays unset on every
                // early return.
                e.Result = new LisQCResult(qualityInfo, request.Channel, testInfo, batch.UserIdentifier, isAutoSystem);

                isAllSuccess = true;
            }
            finally
            {
                RecordInfoIf(!isAllSuccess,
                    "LisCommunicationApp.OnQCResultPosting:fail, sender is {0}, e is {1}, batch is {2}, channel is {3}, point is {4}, test is {5}.", sender, e, batch, channel, point, test);
            }
        }

        /// <summary>
        /// 处理LIS质控结果提交事件。
        /// </summary>
        /// <param name="sender">事件发送者。</param>
        /// <param name="e">事件参数。</param>
        private void OnQCResultPosted(object sender, LisQCResultPostedEventArgs e)
        {
            LisPostQCResultRequest request = e.Request;
            // Only failed QC posts are logged; successful ones need no action here.
            if (!e.PostedSuccess)
            {
                RecordInfo("LisCommunicationApp.OnQCResultPosted:fail, request is {0}.", request);
            }
        }

        /// <summary>
        /// 处理Lis请求处理事件。
        /// </summary>
        /// <param name="sender">事件发送者。</param>
        /// <param name="e">事件参数。</param>
        private void OnRequested(object sender, LisRequestEventArgs e)
        {
        }

        /// <summary>
        /// 序列号检查。
        /// </summary>
        /// <param name="sender">事件发送者。</param>
        /// <param name="e">事件参数。</param>
        private void OnLisSerialNoUsageCheck(object sender, LisSerialNoUsageCheckEventArgs e)
        {
            bool updateRes = false;

            try
            {
                // Saves the sending LIS object; if the sender is not an ILis, null is passed on.
                // The outcome is logged either way.
                updateRes = ApplicationsHelper.Update(sender as ILis);
            }
            finally
            {
                RecordInfo("LisCommunicationApp.OnLisSerialNoUsageCheck:finished, sender is {0}, e is {1}, updateRes is {2}.",
                    sender, e, updateRes);
            }
        }

        /// <summary>
        /// 处理LIS状态改变事件。
        /// </summary>
        /// <param name="sender">事件发送者。</param>
        /// <param name="e">事件参数。</param>
        private void OnUsingStateChanged(object sender, EventArgs e)
        {
            bool updateRes = false;

            try
            {
                // Saves the LIS that reported the change, the same way as the serial number check.
                updateRes = ApplicationsHelper.Update(sender as ILis);
            }
            finally
            {
                RecordInfo("LisCommunicationApp.OnUpadateIsUsing:finished, sender is {0}, e is {1}, updateRes is {2}.",
                    sender, e, updateRes);
            }
        }

        #endregion

        #region LIS结果拟合

        /// <summary>
        /// 将LIS回发的性别值转换为本地性别语言字符串。
        /// </summary>
        /// <param name="response">LIS响应。</param>
        private void FittingGender(AnalyzerResponse response)
        {
            PatientInfo patientInfo = response.PatientInfo;
            // Matches exactly one letter in either case; any other value, such as "Male" or an
            // empty string, is left as the LIS sent it.
            switch (patientInfo.Gender)
            {
                case "M":
                case "m":
                    patientInfo.Gender = ResManager.GetString("IDS_SAMPLE_INFO_MALE");
                    break;

                case "F":
                case "f":
                    patientInfo.Gender = ResManager.GetString("IDS_SAMPLE_INFO_FEMALE");
                    break;

                case "U":
                case "u":
                    patientInfo.Gender = ResManager.GetString("IDS_SAMPLE_INFO_GENDER_UNKNOWN");
                    break;
            }
        }

        /// <summary>
        /// 过滤掉不满足要求的日期字段。
        /// <para>在LIS把日期设为1900-1-1 0:00:00的时候，DateTime溢出，多客户端无法反序列化，服务端报错。</para>
        /// </summary>
        /// <param name="response">LIS回结果内容。</param>
        private void FittingInvalidDateField(AnalyzerResponse response)
        {
            PatientInfo patientInfo = response.PatientInfo;
            SampleInfo sampleInfo = response.SampleInfo;

            // 时间小于 SampleDateWords.MinSampleDate 的会引起序列化失败，当小于 SampleDateWords.MinSampleDate 时需要将其设置为初值
            if (null != sampleInfo.SampleTime)
            {
                if (sampleInfo.SampleTime < SampleDateWords.MinSampleDate)
                {
                    sampleInfo.SampleTime = null;
                }
            }

            if (null != sampleInfo.SubmissionTime)
            {
                if (sampleInfo.SubmissionTime < SampleDateWords.MinSampleDate)
                {
                    sampleInfo.SubmissionTime = null;
                }
            }

            // Birthdays use their own lower bound, MinBirthdayDate, instead of the sample date
            // bound.
            if (null != patientInfo.Birthday)
            {
                if (patientInfo.Birthday < SampleDateWords.MinBirthdayDate)
                {
                    patientInfo.Birthday = null;
                }
            }
        }

        #endregion
    }
}
