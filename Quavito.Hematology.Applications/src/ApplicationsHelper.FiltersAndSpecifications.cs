/*
 * Builds display and filter data for samples and analyzers from configuration and runtime
 * services. CreateTableDisplayFields turns one sample and its effective reports into a table-row
 * model, using formatting and print-flag specifications that come from the config cache or fall
 * back to defaults. Several methods read the per-user display configuration to turn the user's
 * selected analyzer ids into analyzer objects, auto-system analyzer info, or instrument serial
 * numbers. MeetIvdFilter then tests analysis records against such a serial list. When the user has
 * selected no analyzers, GetFilterIvdSerialNos returns null, and MeetIvdFilter accepts every
 * record for a null list. Private helpers check parameter range limits, delta checks and
 * group-rule preconditions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Applications
{
    static partial class ApplicationsHelper
    {
        #region Create
        /// <summary>
        /// Returns null for a null sample; otherwise it builds a model whose report list and
        /// per-type state dictionaries are all derived from the same converted reports.
        /// </summary>
        public static TableDisplayFields CreateTableDisplayFields(ISample sample)
        {
            TableDisplayFields model = null;
            if (sample != null)
            {
                // Both specifications are read once and shared by the custom-parameter hint
                // calculation and by every report row.
                var sfs = GetSampleFormattingSpecification();
                var ppfs = GetPrintParamFlagsSpecification();
                char paramHighchar = sfs.ParamHighChar;
                char paramLowchar = sfs.ParamLowChar;

                var reports = sample.EffectiveReports;
                // A null EffectiveReports is treated as no reports, so Reports, the dictionaries
                // and ReportTypes end up empty instead of the Select call throwing.
                reports = reports ?? new List<IReport>();

                var sampleInfo = sample.SampleInfo;
                string splitStr = ResManager.GetStrOrId("IDS_COMMA");
                model = new TableDisplayFields()
                {
                    Identifier = sample.Identifier,
                    SampleID = sample.SampleID,
                    SampleAlertFlag = SampleOperateService.Instance.GetAbnormalAlertTypeStr(sample.SampleAlertFlags),
                    PatientInfo = sample.PatientInfo,
                    SampleInfo = sampleInfo,
                    SamplePrintState = sample.SamplePrintState,
                    IsDirectTransmitQC = sample.IsDirectTransmitQC,
                    IsDanger = sample.IsDanger,
                    EmergencyState = sampleInfo.EmergencyState,
                    CustomParameters = sample.CustomParamResult.Select(p => new ParamModel(p) { HintResult = HintResult.CalCustomHintResult(paramHighchar, paramLowchar, p) }).ToList(),
                    IsBackGround = sample.IsBackground,
                    TubePositions = sample.GetReportLatestTubePosition(true),
                };
                // Each report is converted with the same formatting and print-flag specifications,
                // in the order given by EffectiveReports.
                model.Reports.AddRange(reports.Select((IReport r)
                    => TableReportDisplayFields.FromReport(r, sfs, ppfs)));
                // Every dictionary is keyed by report Type, and ToDictionary throws
                // ArgumentException on a duplicate key, so two reports of the same type would make
                // this method throw.
                model.ReportStates = model.Reports.ToDictionary(t => t.Type, t => t.State);
                model.ReportAuditState = model.Reports.ToDictionary(t => t.Type, t => t.AuditState);
                model.ReportTatState = model.Reports.ToDictionary(t => t.Type, t => t.TatState);
                model.ReportTransmitState = model.Reports.ToDictionary(t => t.Type, t => t.TransmitState);
                model.ReportPrintState = model.Reports.ToDictionary(t => t.Type, t => t.PrintState);
                // ReportTypes keeps the order of Reports, unlike the dictionaries, which are meant
                // for lookup by type.
                model.ReportTypes = model.Reports.Select(t => t.Type).ToList();
            }

            return model;
        }

        /// <summary>
        /// 获取过滤后得仪器SN
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public static List<string> GetFilterIvdSerialNos(string userid)
        {
            // Null is returned when the user has no analyzer selection, so callers can treat it as
            // no filter. An empty list means a selection exists but produced no serials, for
            // example when no selected id is active, and MeetIvdFilter rejects everything for
            // that.
            List<string> res = null;

            //取得选择的仪器
            var displayConfig = ConfigProvider.New<DisplayConfig>();
            UserDisplayConfig userConfig = displayConfig[userid];

            var analyzerIds = userConfig.FilterAnalyzers;
            if (analyzerIds != null && analyzerIds.Count > 0)
            {
                res = new List<string>();
                foreach (var id in analyzerIds)
                {
                    // Selected ids that match no active analyzer are skipped without logging.
                    IAnalyzer analyzer = AnalyzerActivateService.Instance.Analyzers.FirstOrDefault(a => a.Identifier == id);
                    if (analyzer != null)
                    {
                        // Phase-one DMU analyzers take their serials from the instrument map: each
                        // instrument name is combined with the analyzer alias. Other analyzers use
                        // the SerialNo of each of their IVDs.
                        if (analyzer.IsPhaseOneDmu)
                        {
                            var instrumentMapConfig = ConfigProvider.ReadConfig<InstrumentMapConfig>();
                            OneInstrumentMapConfig oneConfig = instrumentMapConfig[analyzer.Identifier];
                            res.AddRange(oneConfig.InstrumentNames.Select(n => SerialNoHelper.CombineToSerialNo(oneConfig.AnalyzerAlias, n)));
                        }
                        else
                        {
                            res.AddRange(analyzer.IVDs.Select(i => i.SerialNo));
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Resolves serials for one analyzer the same way GetFilterIvdSerialNos does for each
        /// selected one. A null analyzer gives null rather than an empty list.
        /// </summary>
        public static List<string> GetIvdSerialNos(IAnalyzer analyzer)
        {
            List<string> res = null;

            if (analyzer != null)
            {
                res = new List<string>();
                if (analyzer.IsPhaseOneDmu)
                {
                    var instrumentMapConfig = ConfigProvider.ReadConfig<InstrumentMapConfig>();
                    OneInstrumentMapConfig oneConfig = instrumentMapConfig[analyzer.Identifier];
                    res.AddRange(oneConfig.InstrumentNames.Select(n => SerialNoHelper.CombineToSerialNo(oneConfig.AnalyzerAlias, n)));
                }
                else
                {
                    res.AddRange(analyzer.IVDs.Select(i => i.SerialNo));
                }
            }
            return res;
        }

        /// <summary>
        /// Never returns null. With no selection, every active analyzer is considered, and in both
        /// branches only those with IsAutoSystem set are kept.
        /// </summary>
        public static List<AnalyzerInfo> GetFilterAutoAnalyzers(string userid)
        {
            List<AnalyzerInfo> autoAnalyzers = new List<AnalyzerInfo>();

            var displayConfig = ConfigProvider.New<DisplayConfig>();
            UserDisplayConfig userConfig = displayConfig[userid];

            var analyzerIds = userConfig.FilterAnalyzers;
            if (analyzerIds != null && analyzerIds.Count > 0)
            {
                foreach (var id in analyzerIds)
                {
                    IAnalyzer analyzer = AnalyzerActivateService.Instance.Analyzers.FirstOrDefault(a => a.Identifier == id);
                    if (analyzer != null && analyzer.IsAutoSystem)
                    {
                        autoAnalyzers.Add(analyzer.GetAnalyzerInfo());
                    }
                }
            }
            else
            {
                var analyzers = AnalyzerActivateService.Instance.Analyzers;
                // Only this branch checks the analyzer collection for null; it logs and returns
                // the empty list.
                if (analyzers == null)
                {
                    TraceLogger.RecordInfo("AnalyzerManagerApp.GetFilterAutoAnalyzers:get analyzers fail.");
                    return autoAnalyzers;
                }

                foreach (var analyzer in analyzers)
                {
                    if (analyzer.IsAutoSystem)
                    {
                        autoAnalyzers.Add(analyzer.GetAnalyzerInfo());
                    }
                }
            }
            return autoAnalyzers;
        }

        /// <summary>
        /// 获取过滤后的仪器
        /// </summary>
        public static List<IAnalyzer> GetFilterAnalyzers(string userid)
        {
            // Returns the selected active analyzers in configured order. With no selection it
            // returns a new list holding all active analyzers, so adding or removing items does
            // not touch the service's own collection.
            List<IAnalyzer> res = null;

            //取得选择的仪器
            var displayConfig = ConfigProvider.New<DisplayConfig>();
            UserDisplayConfig userConfig = displayConfig[userid];

            var analyzerIds = userConfig.FilterAnalyzers;
            if (analyzerIds != null && analyzerIds.Count > 0)
            {
                res = new List<IAnalyzer>();
                foreach (var id in analyzerIds)
                {
                    IAnalyzer analyzer = AnalyzerActivateService.Instance.Analyzers.FirstOrDefault(a => a.Identifier == id);
                    if (analyzer != null)
                    {
                        res.Add(analyzer);
                    }
                }
            }
            else
            {
                res = new List<IAnalyzer>(AnalyzerActivateService.Instance.Analyzers);
            }

            return res;
        }

        //检查分析信息是否满足过滤器，如果仪器序列为空集合，则全部过滤；如果传入仪器序列为null，则全部不过滤
        public static bool MeetIvdFilter(IList<string> instrumentSerialNos, AnalyseInfoBase analyzeInfo)
        {
            if (instrumentSerialNos == null) return true;
            if (instrumentSerialNos.Count == 0) return false;
            // Once a filter is active, records without a serial number are rejected. For example,
            // with filter {"A","B"}, serial "B" passes, while "C" and "" fail.
            if (null == analyzeInfo || string.IsNullOrEmpty(analyzeInfo.InstrumentSerialNo)) return false;
            return instrumentSerialNos.Contains(analyzeInfo.InstrumentSerialNo);
        }
        #endregion
        /// <summary>
        /// Ordering for abnormal sample models. When the rack differs, or the rack and tube
        /// position are the same, the later or equal AnalyzeTime sorts after. When only the tube
        /// position differs on the same rack, TubePosition.CompareTubePos decides. Equal times give
        /// 1, so this method never returns 0.
        /// </summary>
        public static int ModelComparion(AbnormalSampleModel model1, AbnormalSampleModel model2)
        {
            if (model1.DispatchTubePosition.RackIdentifier.Equals(model2.DispatchTubePosition.RackIdentifier))
            {
                if (model1.TubePos.Equals(model2.TubePos))
                {
                    if (model1.AnalyzeTime >= model2.AnalyzeTime)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    return TubePosition.CompareTubePos(model1.TubePos, model2.TubePos);
                }

            }
            else
            {
                if (model1.AnalyzeTime >= model2.AnalyzeTime)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// False when no report config is available.
        /// </summary>
        public static bool IsReportLatestResult()
        {
            bool value = false;
            ReportConfig config = ConfigProvider.New<ReportConfig>();
            if (config != null)
            {
                value = config.Specification.IsReportLatestResult;
            }

            return value;
        }

        /// <summary>
        /// Concatenates each test's ParametersInCurrentUnit in list order, skipping null or empty
        /// sets. A null list yields an empty Parameters, never null.
        /// </summary>
        public static Parameters GetParametersByTest(List<ITest> queryTests)
        {
            Parameters result = new Parameters();
            if (queryTests != null)
            {
                foreach (ITest test in queryTests)
                {
                    Parameters ps = test.ParametersInCurrentUnit;
                    if (null != ps && ps.Count > 0)
                    {
                        result.AddRange(ps);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A missing config or missing Details both fall back to CreateDefault, so callers need no
        /// null check on the config path.
        /// </summary>
        public static SampleFormattingSpecification GetSampleFormattingSpecification()
        {
            var sfc = ConfigCache.Instance.GetConfig<SampleFormattingConfig>();
            SampleFormattingSpecification sfs = sfc == null ? null : sfc.Details;
            sfs = sfs == null ? SampleFormattingSpecification.CreateDefault() : sfs;
            return sfs;
        }

        /// <summary>
        /// Same fallback pattern as GetSampleFormattingSpecification, using the print-flag config.
        /// </summary>
        public static PrintParamFlagsSpecification GetPrintParamFlagsSpecification()
        {
            var sfc = ConfigCache.Instance.GetConfig<PrintParamFlagsConfig>();
            PrintParamFlagsSpecification pfs = sfc == null ? null : sfc.Details;
            pfs = pfs == null ? PrintParamFlagsSpecification.CreateDefaultSpecification() : pfs;
            return pfs;
        }

        public static AutoCommentSpecification GetAutoCommentSpecification()
        {
            // Same fallback pattern, reading Specification from the auto-comment config.
            var cfg = ConfigCache.Instance.GetConfig<AutoCommentConfig>();

            AutoCommentSpecification spf = cfg == null ? null : cfg.Specification;
            spf = spf == null ? AutoCommentSpecification.CreateDefaultSpecification() : spf;

            return spf;
        }

        //获取参数delta报警模型
        private static ParamDeltaCheckModel GetsParamDeltaCheckModel(ParamModel param, bool isParamInRange, DeltaCheckModels normalDeltaCheckModel, DeltaCheckCfgGroupModel abnormalDeltaCheckModel)
        {
            // An in-range parameter is checked against the normal delta models, and an
            // out-of-range one against the exception models. Both are matched by name and give
            // null when no model exists.
            if (isParamInRange)
                return normalDeltaCheckModel.ParamDeltaCheckModels.FirstOrDefault(m => m.Name == param.Name);
            else
                return abnormalDeltaCheckModel.ExceptionDeltaCheckModels.ParamDeltaCheckModels.FirstOrDefault(m => m.Name == param.Name);
        }
        //判断指定参数delta是否通过
        private static bool IsParamDeltaCheckPass(bool issd, double? delta, ParamDeltaCheckModel model)
        {
            // No model means nothing to check, so it passes; a model without a delta fails. issd
            // chooses AbsValue over PerValue. With Increase and limit 5, delta 6 fails and -10
            // passes. A null limit makes the lifted comparisons false, so any delta passes.
            if (model == null) return true;
            if (!delta.HasValue) return false;

            double d = delta.Value;
            double? lmt = issd ? model.AbsValue : model.PerValue;

            switch (model.ChangeType)
            {
                case ChangeType.Increase: return !(d > lmt);
                case ChangeType.Decrease: return !(d < -lmt);
                default: return !(d < -lmt || d > lmt);
            }
        }
        //判断指定参数值是否超限
        private static void IsParamInRange(ParamModel param, ParamAndAlertCfgGroupModel group,
            out bool isNormal, out bool isLower, out bool isUpper)
        {
            // No range model for the name leaves the parameter normal. A model with no limits, or
            // a result that is not a double, marks it not normal without setting isLower or
            // isUpper. With limits 3.5 to 5.5 and result 6, isUpper is true and isNormal is false.
            isNormal = true;
            isLower = isUpper = false;
            var paramRangeModel = group.ParamAndAlertModels.ParamRangeModels.FirstOrDefault(m => m.Name == param.Name);
            if (paramRangeModel == null) return;
            double? lowLmt = paramRangeModel.LowerLimit;
            double? upperLmt = paramRangeModel.UpperLimit;
            if (!lowLmt.HasValue && !upperLmt.HasValue)
            {
                isNormal = false;
                return;
            }
            if (!(param.Result is double))
            {
                isNormal = false;
                return;
            }
            double d = (double)param.Result;
            isLower = lowLmt.HasValue && (d < lowLmt);
            isUpper = upperLmt.HasValue && (d > upperLmt);
            isNormal = !(isLower || isUpper);
        }

        /// <summary>
        /// 判断组配置规则是否生效
        /// </summary>
        /// <param name="specialist"></param>
        /// <param name="options">规则执行参数，用于区分不同的审核方式</param>
        /// <param name="model">组配置</param>
        /// <returns></returns>
        private static bool IsCfgGroupModelEffect(ISample sample, IPatient patient,
            ISpecialist specialist, RunRuleOptions options, CfgGroupModel model)
        {
            // A disabled group is rejected before any rule evaluation. Otherwise the include and
            // exclude lists become precondition expressions, and the group applies only when the
            // route service returns Pass.
            if (!model.Enabled) return false;
            IList<ExpressionElement> exps = null;
            DefaultRouteGraphTranslator.GeneratePrecondition(model.Enabled, false,
                model.Include, model.Exclude, out exps);
            RuleResult rr = RuleRouteService.Instance.Calculate(
                    sample, patient, specialist,
                    options, exps);

            return rr == RuleResult.Pass;
        }

        /// <summary>
        /// 调整信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns>true:改变</returns>
        private static bool AdjustSampleInfo(SampleInfo info)
        {
            // Only an ItemType of None is changed, to Blood, and the counter makes the return
            // value true exactly when that happens.
            if (info == null) throw new ArgumentNullException("info");
            int modified = 0;
            if (info.ItemType == ItemType.None)
            {
                info.ItemType = ItemType.Blood;
                modified++;
            }
            return modified > 0;
        }

        /// <summary>
        /// 获取报告的测试检测模式
        /// </summary>
        /// <param name="reportRelatedTests"></param>
        /// <returns></returns>
        public static string GetReportAnalyzeModes(List<ITest> reportRelatedTests)
        {
            // A null or empty list yields an empty string.
            if (reportRelatedTests == null || reportRelatedTests.Count <= 0)
            {
                return string.Empty;
            }

            // Tests are ordered by Type so the joined text has a stable order; empty ModeAnalyzed
            // values are dropped before AnalyzeModeWords.JoinMode joins them.
            var canAnalyzeTypeTests = reportRelatedTests.OrderBy(t => t.Type);
            string[] analyzeModes = canAnalyzeTypeTests.Select(t => t.ModeAnalyzed).Where(t => !string.IsNullOrEmpty(t)).ToArray();
            return AnalyzeModeWords.JoinMode(analyzeModes);
        }

    }
}
