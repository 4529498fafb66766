/*
 * Turns the rule details held in a BloodRoutineRuleModelDetails into a list of display strings, in
 * a brief or a detailed form chosen by the flag given to the constructor. In the brief path, each
 * rule contributes its raw comment or message. In the detailed path, each rule category becomes
 * one multi-line block with a localized heading and one line per rule. Both paths start with the
 * pass-through Messages and, when anything is produced, put a header with the last analysis time
 * and the analysis modes first. The detailed blocks share helpers that render include and exclude
 * conditions, parameter and flag expressions and recheck instructions. Each detailed section
 * builder logs exceptions and rethrows only critical ones, so a failing rule leaves a partial
 * block instead of ending the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Applications
{
   
    /// <summary>
    /// Each call to FormatedRouteRuleHistoryModelInfo rebuilds the list from the stored fields, and
    /// no output is kept between calls.
    /// </summary>
    class RouteRuleHistoryFormater
    {

        /// <summary>
        /// Set once in the constructor: false sends FormatedRouteRuleHistoryModelInfo to the brief
        /// list, true sends it to the detailed one.
        /// </summary>
        private bool isShowDetail;
        /// <summary>
        /// Source of every section; GetBriefRules rejects a null value with ArgumentNullException
        /// before reading any list.
        /// </summary>
        private BloodRoutineRuleModelDetails brRuleModelDetails;
        /// <summary>
        /// ParamRuleToView writes ViewMul in place of the transMul token and ViewPow in place of
        /// the transPow token.
        /// </summary>
        public string ViewMul { get{return "×"; } }
        public string ViewPow { get { return "^"; } }
        /// <summary>
        /// Tokens searched for in the stored form of a parameter expression; the replacement is a
        /// plain substring replace, not a parse of the expression.
        /// </summary>
        private string transMul = "MUL";
        private string transPow = "POW";

        /// <summary>
        /// Localized labels for the three ChangeType values, resolved once when the instance is
        /// created. The delta-check formatters index this dictionary directly, so a ChangeType
        /// outside these keys makes the indexer throw KeyNotFoundException, which the section's
        /// catch then logs.
        /// </summary>
        private Dictionary<ChangeType, string> ChangeTypeStrDic=new Dictionary<ChangeType,string>(){{ChangeType.Increase, ResManager.GetStrOrId("IDS_DELTACHECK_INCREASE")},
                                                                                    {ChangeType.Decrease, ResManager.GetStrOrId("IDS_DELTACHECK_DECREASE")},
                                                                                    {ChangeType.IncreaseOrDecrease, ResManager.GetStrOrId("IDS_DELTACHECK_INCREASEORDECREASE")}};

        /// <summary>
        /// Localized labels for the visit types, resolved at construction like ChangeTypeStrDic;
        /// GetIncludeConditonInfo indexes it with the include condition's Visit value, so its label
        /// is always the first include item.
        /// </summary>
        private Dictionary<VisitType, string> VisitTypeStrDic = new Dictionary<VisitType, string>() { { VisitType.First, ResManager.GetStrOrId("IDS_SAMPLE_INFO_FIRST_APPEAR") }, 
                                                                                                      { VisitType.Return, ResManager.GetStrOrId("IDS_SAMPLE_INFO_REPEATED_APPEAR") },    
                                                                                                      { VisitType.All, ResManager.GetStrOrId("IDS_SET_ALL") } };
        /// <summary>
        /// The constructor, the only one, always replaces this initial instance; a null argument
        /// makes GetAnalyseModesAndTime throw when it reads AnalyseTimes.
        /// </summary>
        RuleDetailExpandInfo ruleDetailExpandInfo = new RuleDetailExpandInfo();
        /// <summary>
        /// Only stores the three arguments; nothing is checked or formatted until
        /// FormatedRouteRuleHistoryModelInfo is called.
        /// </summary>
        public RouteRuleHistoryFormater(BloodRoutineRuleModelDetails modelDetails, RuleDetailExpandInfo srcRuleDetailExpandInfo, bool srcIsShowDetail)
        {
            brRuleModelDetails = modelDetails;
            ruleDetailExpandInfo = srcRuleDetailExpandInfo;
            isShowDetail = srcIsShowDetail;
        }

        /// <summary>
        /// Builds the detailed list in a fixed order: pass-through messages, then the exception,
        /// danger, parameter range, abnormal delta check, force negative, normal delta check, force
        /// positive and ForceMicroCheck blocks, each one multi-line string. A section whose source
        /// lists are empty returns an empty string and is not added.
        /// </summary>
        private List<string> GetDetailRules()
        {
            // The header is computed before the sections even though it is only used when
            // something follows; it is inserted at index 0 at the end.
            string analyseModeAndTimeInfo = GetAnalyseModesAndTime();
            List<string> formatedRules = new List<string>();

            GetMessageFormatedInfo(formatedRules);

            string exceptionInfo = GetExceptionModelFormatedInfo();
            if (!string.IsNullOrEmpty(exceptionInfo))
            {
                formatedRules.Add(exceptionInfo);
            }

            string dangerInfo = GetDangerModelFormatedInfo();
            if (!string.IsNullOrEmpty(dangerInfo))
            {
                formatedRules.Add(dangerInfo);
            }

            string paramRangeInfo = GetParamRangeModelFormatedInfo();
            if (!string.IsNullOrEmpty(paramRangeInfo))
            {
                formatedRules.Add(paramRangeInfo);
            }

            string abnormalDeltaCheckInfo = GetAbnormalDeltaCheckModelFormatedInfo();
            if (!string.IsNullOrEmpty(abnormalDeltaCheckInfo))
            {
                formatedRules.Add(abnormalDeltaCheckInfo);
            }

            string forceNegativeInfo = GetForceNegativeModelFormatedInfo();
            if (!string.IsNullOrEmpty(forceNegativeInfo))
            {
                formatedRules.Add(forceNegativeInfo);
            }

            string normalDeltaCheckInfo = GetNormalDeltaCheckModelFormatedInfo();
            if (!string.IsNullOrEmpty(normalDeltaCheckInfo))
            {
                formatedRules.Add(normalDeltaCheckInfo);
            }

            string forcePositivenfo = GetForcePositiveModelFormatedInfo();
            if (!string.IsNullOrEmpty(forcePositivenfo))
            {
                formatedRules.Add(forcePositivenfo);
            }

            string forceMicroCheckInfo = GetForceMicroCheckModelFormatedInfo();
            if (!string.IsNullOrEmpty(forceMicroCheckInfo))
            {
                formatedRules.Add(forceMicroCheckInfo);
            }
            // Messages are added without the per-section emptiness test, so empty entries from
            // them are dropped here.
            formatedRules.RemoveAll(m => m.Equals(string.Empty));
            // With no text from any section the list is returned empty, and the header is never
            // returned on its own.
            if (formatedRules.Count != 0)
            {
                formatedRules.Insert(0, analyseModeAndTimeInfo);
            }
            return formatedRules;
        }

        /// <summary>
        /// Collects one entry per model in the same section order as the detailed list, after the
        /// pass-through messages. It takes the Comments of exception, danger, range, alert and
        /// delta-check models and the Msg of force negative, force positive and ForceMicroCheck
        /// models.
        /// </summary>
        private List<string> GetBriefRules()
        {
            if (null == brRuleModelDetails)
            {
                throw new ArgumentNullException("brRuleModelDetails");
            }

            string analyseModeAndTimeInfo = GetAnalyseModesAndTime();
            List<string> formatedRules = new List<string>();
            GetMessageFormatedInfo(formatedRules);
            formatedRules.AddRange(GetExceptionModelBriefFormatedInfo());
            formatedRules.AddRange(GetDangerModelBriefFormatedInfo());
            formatedRules.AddRange(GetParamRangeModelBriefFormatedInfo());
            formatedRules.AddRange(GetAbnormalDeltaCheckModelBriefFormatedInfo());
            formatedRules.AddRange(GetForceNegativeModelBriefFormatedInfo());
            formatedRules.AddRange(GetNormalDeltaCheckModelBriefFormatedInfo());
            formatedRules.AddRange(GetForcePositiveModelBriefFormatedInfo());
            formatedRules.AddRange(GetForceMicroCheckModelBriefFormatedInfo());
            // Brief entries are raw comments or messages, and any that are null or empty are
            // removed before the header test.
            formatedRules.RemoveAll(m => string.IsNullOrEmpty(m));
            if (formatedRules.Count != 0)
            {
                formatedRules.Insert(0, analyseModeAndTimeInfo);
                // Only the final entry gets a trailing newline: [header, "c1", "c2"] becomes
                // [header, "c1", "c2" + NewLine]. At this point the list holds at least two
                // entries, so the header never receives it.
                formatedRules[formatedRules.Count - 1] = formatedRules.Last() + Environment.NewLine;
            }
            return formatedRules;
        }

        /// <summary>
        /// Public entry point; which list comes back depends only on the flag passed to the
        /// constructor.
        /// </summary>
        public List<string> FormatedRouteRuleHistoryModelInfo()
        {
            if (!isShowDetail)
            {
                return GetBriefRules();
            }
            return GetDetailRules();
        }

        /// <summary>
        /// Builds the header from the last entry of AnalyseTimes and all analysis modes. Modes are
        /// ordered by AnalyzeModeWords.Sort, mapped to their display text and joined with '+'. If
        /// the last time is present, its ToLongTimeString text comes first, followed by a space.
        /// For example, mode texts A and B with a last time of 9:05:30 give "9:05:30 A+B" under a
        /// culture whose long time format is H:mm:ss.
        /// </summary>
        private string GetAnalyseModesAndTime()
        {
            List<DateTime?> analyseTimes = ruleDetailExpandInfo.AnalyseTimes;
            // Only the last recorded time is shown; a null or empty list, or a null last entry,
            // leaves the header as the mode text alone.
            DateTime? lastAnalyseTime = (analyseTimes == null ||analyseTimes.Count==0)? (DateTime?)null : analyseTimes.Last();
            List<string> analyseModelsList = AnalyzeModeWords.Sort(ruleDetailExpandInfo.AnalyseModes);
            List<string> analyseModelWords = analyseModelsList.Select(p => AnalyzeModeWords.GetText(p)).ToList();
            string analyseModels = string.Join("+", analyseModelWords);
            return !lastAnalyseTime.HasValue ? analyseModels : string.Join(" ", new List<string> { lastAnalyseTime.Value.ToLongTimeString(), analyseModels});
        }

        /// <summary>
        /// Returns msg, otherwise ruleName, with the localized colon appended, or an empty string
        /// when both are null or empty. Most callers pass string.Empty as ruleName, so only the
        /// comment can label their lines; GetModelRuleStr passes the rule name as the fallback.
        /// </summary>
        private string GetMsgOrRuleName(string msg, string ruleName)
        {
            if (!string.IsNullOrEmpty(msg))
            {
                return msg + ResManager.GetStrOrId("IDS_SEPARATOR_COLON");
            }
            if (!string.IsNullOrEmpty(ruleName))
            {
                return ruleName + ResManager.GetStrOrId("IDS_SEPARATOR_COLON");
            }
            return string.Empty;
        }

        /// <summary>
        /// Appends the Messages list unchanged to the caller's list; both list builders call this
        /// first, which is why messages come before any rule text.
        /// </summary>
        private void GetMessageFormatedInfo(List<string> formatMessageList)
        {
            if (!InitCheck(brRuleModelDetails.Messages))
            {
                return;
            }
            try
            {
                formatMessageList.AddRange(brRuleModelDetails.Messages);
            }
            catch (Exception ex)
            {
                // A non-critical failure is logged and swallowed, so the caller continues with
                // whatever was added; ExceptionHelper.IsCritialException decides which exceptions
                // still propagate.
                Quavito.Hematology.Logger.GenericLogger<ExceptionLogger>.RecordInfo(ex);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// One block: a localized heading and colon on its own line, then one line per exception
        /// model made of its comment label, if any, and the localized text of its Alert from
        /// AbnormalAlertHelper.
        /// </summary>
        private string GetExceptionModelFormatedInfo()
        {
            if (!InitCheck(brRuleModelDetails.ExceptionModelDetails))
            {
                return string.Empty;
            }
            StringBuilder formatBuilder = new StringBuilder();
            try
            {
                formatBuilder.Append(ResManager.GetStrOrId("IDS_SET_SAMPLE_ABNORMAL_CHECK"))
                .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"))
                .AppendLine();
                foreach (var model in brRuleModelDetails.ExceptionModelDetails)
                {
                    formatBuilder.Append(GetMsgOrRuleName(model.Comments, string.Empty))
                        .Append(ResManager.GetStrOrId(AbnormalAlertHelper.GetIds(model.Alert)))
                        .AppendLine();

                }
            }
            catch (Exception ex)
            {
                Quavito.Hematology.Logger.GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            // If a later model throws a non-critical exception, the heading and the lines appended
            // before it are still returned.
            return formatBuilder.ToString();
        }

        /// <summary>
        /// One entry per exception model, in list order, taken as stored.
        /// </summary>
        private List<string> GetExceptionModelBriefFormatedInfo()
        {
            if (!InitCheck(brRuleModelDetails.ExceptionModelDetails))
            {
                return new List<string>();
            }
            return brRuleModelDetails.ExceptionModelDetails.Select(m => m.Comments).ToList();
        }

        /// <summary>
        /// The heading is the crisis label, a dash and a configuration group; each line after it
        /// shows one model's limits as out-of-range conditions.
        /// </summary>
        private string GetDangerModelFormatedInfo()
        {
            if (!InitCheck(brRuleModelDetails.DangerModelDetails))
            {
                return string.Empty;
            }
            StringBuilder formatBuilder = new StringBuilder();
            try
            {
                // The group is read from the first danger model only and used for the whole block.
                string cfggroup = brRuleModelDetails.DangerModelDetails[0].RelateCfgGroup;
                // Only the stored default group name is replaced by its localized label; any other
                // group name is shown as stored.
                if (cfggroup.Equals("DefaultDangerCfgGroup"))
                {
                    cfggroup = ResManager.GetStrOrId("IDS_SET_DEFAULT_CFG_GROUP");
                }
                formatBuilder.Append(ResManager.GetStrOrId("IDS_SET_CRISIS"))
                .Append("-").Append(cfggroup)
                .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"))
                .AppendLine();
                foreach (var model in brRuleModelDetails.DangerModelDetails)
                {
                    // A missing limit becomes an empty string, which drops its half of the
                    // condition below.
                    var lowerRange = model.LowerLimit == null ? string.Empty : model.LowerLimit.ToString();
                    var upperRange = model.UpperLimit == null ? string.Empty : model.UpperLimit.ToString();

                    formatBuilder.Append(GetMsgOrRuleName(model.Comments,string.Empty));              
                    // Worked example for a Name P1 not found in ParamIdsMap, with LowerLimit 3 and
                    // UpperLimit 10: the line reads [P1]<3 OR [P1]>10. With only UpperLimit it
                    // reads [P1]>10, and with neither limit only the comment label remains.
                    if (!string.IsNullOrEmpty(lowerRange))
                    {
                        // Names found in ParamIdsMap are shown as the localized text of their id;
                        // other names are shown as stored.
                        string paramName = ParaNameWords.ParamIdsMap.ContainsKey(model.Name) ?
                            ResManager.GetStrOrId(ParaNameWords.ParamIdsMap[model.Name]): model.Name;
                        formatBuilder.Append("[" + paramName + "]")
                        .Append("<" + lowerRange);
                        if (!string.IsNullOrEmpty(upperRange))
                        {
                            formatBuilder.Append(" OR ");
                        }                    
                    }
                    if (!string.IsNullOrEmpty(upperRange))
                    {
                        string paramName = ParaNameWords.ParamIdsMap.ContainsKey(model.Name) ?
                         ResManager.GetStrOrId(ParaNameWords.ParamIdsMap[model.Name]) : model.Name;
                        formatBuilder.Append("[" + paramName + "]")
                       .Append(">" + upperRange);
                    }
                    // Each model ends its own line, even one that had no limits.
                    formatBuilder.AppendLine();
                }
            }
            catch (Exception ex)
            {
                Quavito.Hematology.Logger.GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            return formatBuilder.ToString();
        }

        /// <summary>
        /// Danger comments in list order, as stored.
        /// </summary>
        private List<string> GetDangerModelBriefFormatedInfo()
        {
            if (!InitCheck(brRuleModelDetails.DangerModelDetails))
            {
                return new List<string>();
            }
            return brRuleModelDetails.DangerModelDetails.Select(m => m.Comments).ToList();
        }

        /// <summary>
        /// Combines parameter range models and alert models into one block, which is built when
        /// either list has entries.
        /// </summary>
        private string GetParamRangeModelFormatedInfo()
        {
            bool paramRangeListEmpty = false;
            bool alertRangeListEmpty = false; 
            string cfggroup = string.Empty;
            if (!InitCheck(brRuleModelDetails.ParamRangeModelDetails))
            {
                paramRangeListEmpty = true;
            }
            else
            {
                cfggroup = brRuleModelDetails.ParamRangeModelDetails[0].RelateCfgGroup;
            }
            if (!InitCheck(brRuleModelDetails.AlertModelDetails))
            {
                alertRangeListEmpty = true;
            }
            else
            {
                // When both lists have entries, the heading uses the first alert model's group,
                // because it is read second and overwrites the parameter one.
                cfggroup = brRuleModelDetails.AlertModelDetails[0].RelateCfgGroup;
            }
            // Only both lists being empty skips the block, so cfggroup has been set from one of
            // them below this point.
            if (paramRangeListEmpty && alertRangeListEmpty)
            {
                return string.Empty;
            }
            StringBuilder formatBuilder = new StringBuilder();
            try
            {
                // Only the stored default group name is replaced by its localized label.
                if (cfggroup.Equals("DefaultParamAndAlertCfgGroupModel"))
                {
                    cfggroup = ResManager.GetStrOrId("IDS_SET_DEFAULT_CFG_GROUP");
                }
                formatBuilder.Append(ResManager.GetStrOrId("IDS_SET_FLAG_GRAPH_PARAMRANGE"))
                .Append("-").Append(cfggroup)
                .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"))
                .AppendLine();
                // Range lines follow the same lower/upper pattern as the danger block. An empty
                // list adds nothing here, so a block built only from alerts is the heading plus
                // alert lines.
                foreach (var model in brRuleModelDetails.ParamRangeModelDetails)
                {
                    var lowerRange = model.LowerLimit == null ? string.Empty : model.LowerLimit.ToString();
                    var upperRange = model.UpperLimit == null ? string.Empty : model.UpperLimit.ToString();
                    formatBuilder.Append(GetMsgOrRuleName(model.Comments,string.Empty));                    
                    if (!string.IsNullOrEmpty(lowerRange))
                    {
                        string paramName = ParaNameWords.ParamIdsMap.ContainsKey(model.Name) ?
                           ResManager.GetStrOrId(ParaNameWords.ParamIdsMap[model.Name]) : model.Name;
                        formatBuilder.Append("[" + paramName + "]")
                        .Append("<" + lowerRange);
                        if (!string.IsNullOrEmpty(upperRange))
                        {
                            formatBuilder.Append(" OR ");
                        }
                    }
                    if (!string.IsNullOrEmpty(upperRange))
                    {
                        string paramName = ParaNameWords.ParamIdsMap.ContainsKey(model.Name) ?
                           ResManager.GetStrOrId(ParaNameWords.ParamIdsMap[model.Name]) : model.Name;
                        formatBuilder.Append("[" + paramName + "]")
                       .Append(">" + upperRange);
                    }

                    formatBuilder.AppendLine();
                }

                //新增警示信息
                foreach (var model in brRuleModelDetails.AlertModelDetails)
                {
                    // Alert lines come after all range lines; each is the comment label and the
                    // alert's localized text.
                    formatBuilder.Append(GetMsgOrRuleName(model.Comments, string.Empty))
                        .Append(ResManager.GetStrOrId(AbnormalAlertHelper.GetIds(model.Alert)))
                        .AppendLine();

                }

            }
            catch (Exception ex)
            {
                Quavito.Hematology.Logger.GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            return formatBuilder.ToString();
        }

        /// <summary>
        /// Parameter range comments come before alert comments, matching the order of the detailed
        /// block.
        /// </summary>
        private List<string> GetParamRangeModelBriefFormatedInfo()
        {
            List<string> formatedInfo = new List<string>();
            if (InitCheck(brRuleModelDetails.ParamRangeModelDetails))
            {
                formatedInfo.AddRange(brRuleModelDetails.ParamRangeModelDetails.Select(m => m.Comments).ToList());
            }

            //新增警示信息
            if (InitCheck(brRuleModelDetails.AlertModelDetails))
            {
                formatedInfo.AddRange(brRuleModelDetails.AlertModelDetails.Select(m => m.Comments).ToList());
            }
            return formatedInfo;
        }

        /// <summary>
        /// Same two-list structure as the parameter range block: parameter delta checks, then alert
        /// delta checks, under one heading. The heading's group comes from the alert list when it
        /// has entries, and otherwise from the parameter list.
        /// </summary>
        private string GetAbnormalDeltaCheckModelFormatedInfo()
        {
            bool paramModelListEmpty = false;
            bool alertModelListEmpty = false; 
            string cfggroup = string.Empty;
            if (!InitCheck(brRuleModelDetails.ParamAbnormalDeltaCheckModelDetails))
            {
                paramModelListEmpty = true;
            }
            else
            {
                cfggroup = brRuleModelDetails.ParamAbnormalDeltaCheckModelDetails[0].RelateCfgGroup;
            }

            if (!InitCheck(brRuleModelDetails.AlertAbnormalDeltaCheckModelDetails))
            {
                alertModelListEmpty = true;
            }
            else
            {
                cfggroup = brRuleModelDetails.AlertAbnormalDeltaCheckModelDetails[0].RelateCfgGroup;
            }
            if (paramModelListEmpty && alertModelListEmpty)
            {
                return string.Empty;
            }
            StringBuilder formatBuilder = new StringBuilder();
            try
            {
                // Only the stored default group name is replaced by its localized label.
                if (cfggroup.Equals("DefaultExceptionDeltaCheckCfgGroup"))
                {
                    cfggroup = ResManager.GetStrOrId("IDS_SET_DEFAULT_CFG_GROUP");
                }

                formatBuilder.Append(ResManager.GetStrOrId("IDS_SET_ABNORMAL_DELTACHECK"))
                .Append("-").Append(cfggroup)
                .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"))
                .AppendLine();
                foreach (var model in brRuleModelDetails.ParamAbnormalDeltaCheckModelDetails)
                {
                    // AbsValue and PerValue become empty strings when missing, and each one
                    // present adds a threshold term to the line.
                    var absValue = model.AbsValue == null ? string.Empty : model.AbsValue.ToString();
                    var percentValue = model.PerValue == null ? string.Empty : model.PerValue.ToString();

                    // A null label is treated as empty, which stops the line below from being
                    // written.
                    var changeTypeStr = ChangeTypeStrDic[model.ChangeType] == null ? string.Empty : ChangeTypeStrDic[model.ChangeType];
                    // Both branches need a change-type label, so the test amounts to: label
                    // present and at least one threshold present. Otherwise the model adds no line
                    // at all.
                    if ((!string.IsNullOrEmpty(percentValue) && !string.IsNullOrEmpty(changeTypeStr)) ||
                        (!string.IsNullOrEmpty(absValue) && !string.IsNullOrEmpty(changeTypeStr)))
                    {
                        string paramName = ParaNameWords.ParamIdsMap.ContainsKey(model.Name) ?
                          ResManager.GetStrOrId(ParaNameWords.ParamIdsMap[model.Name]) : model.Name;
                        // Fields are separated by the localized comma: label, [name], TimeRange
                        // with the blank and the IDS_SAMPLE_INFO_AGE_UNIT_DAY text, the change
                        // type, then thresholds. With AbsValue 2 and PerValue 10, the thresholds
                        // read value<=2 OR percentage<=10, using the localized value and
                        // percentage labels. With only PerValue 10 they read percentage<=10, and
                        // no OR appears.
                        formatBuilder.Append(GetMsgOrRuleName(model.Comments,string.Empty))
                            .Append("[" + paramName + "]")
                            .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"))
                            .Append((model.TimeRange + ResManager.GetStrOrId("IDS_SEPARATOR_BLANK") + ResManager.GetStrOrId("IDS_SAMPLE_INFO_AGE_UNIT_DAY")))
                            .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"))
                            .Append(changeTypeStr)
                            .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"))
                            .Append(string.IsNullOrEmpty(absValue) ? string.Empty : ResManager.GetStrOrId("IDS_SET_DELTACHECK_VALUE")+"<=" + absValue)
                            .Append(string.IsNullOrEmpty(absValue) || string.IsNullOrEmpty(percentValue) ? string.Empty : " OR ")
                            .Append(string.IsNullOrEmpty(percentValue) ? string.Empty : ResManager.GetStrOrId("IDS_SET_DELTACHECK_PERCENTAGE")+"<=" + percentValue)
                            .AppendLine();
                    }
                }
                //新增警示信息
                foreach (var model in brRuleModelDetails.AlertAbnormalDeltaCheckModelDetails)
                {
                    // Alert delta-check lines carry no thresholds: the label, the alert's
                    // localized text and the time range.
                    formatBuilder.Append(GetMsgOrRuleName(model.Comments, string.Empty))
                                .Append(ResManager.GetStrOrId(AbnormalAlertHelper.GetIds(model.Alert)))
                                .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"))
                                .Append(( model.TimeRange + ResManager.GetStrOrId("IDS_SEPARATOR_BLANK")+ ResManager.GetStrOrId("IDS_SAMPLE_INFO_AGE_UNIT_DAY")))
                                .AppendLine();

                }

            }
            catch (Exception ex)
            {
                Quavito.Hematology.Logger.GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            return formatBuilder.ToString();
        }

        /// <summary>
        /// Parameter delta-check comments first, then alert delta-check comments.
        /// </summary>
        private List<string> GetAbnormalDeltaCheckModelBriefFormatedInfo()
        {
            List<string> formatedInfo = new List<string>();
            if (InitCheck(brRuleModelDetails.ParamAbnormalDeltaCheckModelDetails))
            {
                formatedInfo.AddRange(brRuleModelDetails.ParamAbnormalDeltaCheckModelDetails.Select(m => m.Comments).ToList());
            }

            //新增警示信息
            if (InitCheck(brRuleModelDetails.AlertAbnormalDeltaCheckModelDetails))
            {
                formatedInfo.AddRange(brRuleModelDetails.AlertAbnormalDeltaCheckModelDetails.Select(m => m.Comments).ToList());
            }
                return formatedInfo;
        }

        /// <summary>
        /// Same layout as the abnormal delta-check block, but the heading has no configuration
        /// group and the thresholds are shown as exceeded, with &gt; instead of &lt;= and AND
        /// instead of OR. With AbsValue 2 and PerValue 10 the thresholds read value&gt;2 AND
        /// percentage&gt;10.
        /// </summary>
        private string GetNormalDeltaCheckModelFormatedInfo()
        {
            // The block is skipped only when both lists are empty; an empty list in the loops
            // below just contributes no lines.
            if (!InitCheck(brRuleModelDetails.NormalCheckParamDeltaCheckModelDetails) && !InitCheck(brRuleModelDetails.NormalCheckAlertDeltaCheckModelDetails))
            {
                return string.Empty;
            }
            StringBuilder formatBuilder = new StringBuilder();
            try
            {
                formatBuilder.Append(ResManager.GetStrOrId("IDS_SET_NORMAL_DELTACHECK"))
                .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"))
                .AppendLine();
                foreach (var model in brRuleModelDetails.NormalCheckParamDeltaCheckModelDetails)
                {
                    var absValue = model.AbsValue == null ? string.Empty : model.AbsValue.ToString();
                    var percentValue = model.PerValue == null ? string.Empty : model.PerValue.ToString();
                    var changeTypeStr = ChangeTypeStrDic[model.ChangeType] == null ? string.Empty : ChangeTypeStrDic[model.ChangeType];

                    // As in the abnormal block, a model with no change-type label or with no
                    // threshold writes no line.
                    if ((!string.IsNullOrEmpty(percentValue) && !string.IsNullOrEmpty(changeTypeStr)) ||
                        (!string.IsNullOrEmpty(absValue) && !string.IsNullOrEmpty(changeTypeStr)))
                    {
                        string paramName = ParaNameWords.ParamIdsMap.ContainsKey(model.Name) ?
                            ResManager.GetStrOrId(ParaNameWords.ParamIdsMap[model.Name]) : model.Name;
                        formatBuilder.Append(GetMsgOrRuleName(model.Comments,string.Empty))
                            .Append("[" + paramName + "]")
                            .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"))
                            .Append((model.TimeRange + ResManager.GetStrOrId("IDS_SEPARATOR_BLANK") + ResManager.GetStrOrId("IDS_SAMPLE_INFO_AGE_UNIT_DAY")))
                            .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"))
                            .Append(changeTypeStr)
                            .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"))
                            .Append(string.IsNullOrEmpty(absValue) ? string.Empty : ResManager.GetStrOrId("IDS_SET_DELTACHECK_VALUE") + ">" + absValue)
                            .Append(string.IsNullOrEmpty(absValue) || string.IsNullOrEmpty(percentValue) ? string.Empty : " AND ")
                            .Append(string.IsNullOrEmpty(percentValue) ? string.Empty : ResManager.GetStrOrId("IDS_SET_DELTACHECK_PERCENTAGE") + ">" + percentValue)
                            .AppendLine();
                    }
                }

                //新增警示信息
                foreach (var model in brRuleModelDetails.NormalCheckAlertDeltaCheckModelDetails)
                {
                    // Alert lines follow all parameter lines and show the alert text and time
                    // range without thresholds.
                    formatBuilder.Append(GetMsgOrRuleName(model.Comments,string.Empty))
                        .Append(ResManager.GetStrOrId(AbnormalAlertHelper.GetIds(model.Alert)))
                        .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"))
                        .Append((model.TimeRange + ResManager.GetStrOrId("IDS_SEPARATOR_BLANK") + ResManager.GetStrOrId("IDS_SAMPLE_INFO_AGE_UNIT_DAY")))
                        .AppendLine();

                }
            }
            catch (Exception ex)
            {
                Quavito.Hematology.Logger.GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            return formatBuilder.ToString();
        }

        /// <summary>
        /// Parameter comments first, then alert comments, as in the detailed block.
        /// </summary>
        private List<string> GetNormalDeltaCheckModelBriefFormatedInfo()
        {
            List<string> formatedInfo = new List<string>();
            if (InitCheck(brRuleModelDetails.NormalCheckParamDeltaCheckModelDetails))
            {
                formatedInfo.AddRange(brRuleModelDetails.NormalCheckParamDeltaCheckModelDetails.Select(m => m.Comments).ToList());
            }

            //新增警示信息
            if (InitCheck(brRuleModelDetails.NormalCheckAlertDeltaCheckModelDetails))
            {
                formatedInfo.AddRange(brRuleModelDetails.NormalCheckAlertDeltaCheckModelDetails.Select(m => m.Comments).ToList());
            }
            return formatedInfo;
        }

        /// <summary>
        /// Each model line is the shared rule text from GetModelRuleStr, followed by optional
        /// groups that list the ignored parameter ranges and the ignored alerts.
        /// </summary>
        private string GetForceNegativeModelFormatedInfo()
        {
            if (!InitCheck(brRuleModelDetails.ForceNegativeModelDetails))
            {
                return string.Empty;
            }
            StringBuilder formatBuilder = new StringBuilder();
            try
            {
                formatBuilder.Append(ResManager.GetStrOrId("IDS_SET_FORCE_NEGATIVE"))
               .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"))
               .AppendLine();


                // One builder is reused for both lists of each model and cleared before each use,
                // so no names carry over between lists or models.
                StringBuilder sbParamRange = new StringBuilder();

                foreach (var model in brRuleModelDetails.ForceNegativeModelDetails)
                {
                    formatBuilder.Append(GetModelRuleStr(model));

                    sbParamRange.Clear();
                    // Each name gets a trailing separator here, and the last one is cut off below.
                    foreach (string paramRangeName in model.IgnoreParamRange)
                    {
                        string paramName = ParaNameWords.ParamIdsMap.ContainsKey(paramRangeName) ? ResManager.GetStrOrId(ParaNameWords.ParamIdsMap[paramRangeName]) : paramRangeName;
                        sbParamRange.Append(paramName).Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"));
                    }

                    string paramRangeString = sbParamRange.ToString();

                    if (!string.IsNullOrEmpty(paramRangeString))
                    {
                        // Removes only the final separator. For names a and b, the text a, sep, b,
                        // sep loses its last sep, and the group added to the line is sep followed
                        // by the parenthesized ignore-range label, colon, a, sep, b.
                        paramRangeString = paramRangeString.Remove(paramRangeString.LastIndexOf(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA")), ResManager.GetStrOrId("IDS_SEPARATOR_COMMA").Length);
                        formatBuilder.Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"))
                            .Append("(")
                            .Append(ResManager.GetStrOrId("IDS_SET_IGNORE_PARAM_RANGE"))
                            .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"))
                            .Append(paramRangeString)
                            .Append(")");
                    }

                    sbParamRange.Clear();
                    // Ignored alerts are shown as their localized alert texts and joined the same
                    // way as the parameter names.
                    foreach (var flag in model.IgnoreFlag)
                    {
                        sbParamRange.Append(ResManager.GetStrOrId(AbnormalAlertHelper.GetIds(flag) )).Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"));
                    }
                    paramRangeString = sbParamRange.ToString();
                    if (!string.IsNullOrEmpty(paramRangeString))
                    {
                        paramRangeString = paramRangeString.Remove(paramRangeString.LastIndexOf(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA")), ResManager.GetStrOrId("IDS_SEPARATOR_COMMA").Length);
                        formatBuilder.Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"))
                            .Append("(")
                            .Append(ResManager.GetStrOrId("IDS_SET_IGNORE_ALART"))
                            .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"))
                            .Append(paramRangeString)
                            .Append(")");
                    }

                    formatBuilder.AppendLine();

                    // The rule text can end with a separator, and a group also starts with one,
                    // which doubles it. This collapses every doubled separator in the whole block
                    // built so far, not only on the current line.
                    formatBuilder = formatBuilder.Replace(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA") + ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"), ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"));
                }
            }
            catch (Exception ex)
            {
                Quavito.Hematology.Logger.GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            return formatBuilder.ToString();
        }

        /// <summary>
        /// Force rules contribute their Msg rather than their Comments.
        /// </summary>
        private List<string> GetForceNegativeModelBriefFormatedInfo()
        {
            if (!InitCheck(brRuleModelDetails.ForceNegativeModelDetails))
            {
                return new List<string>();
            }
            return brRuleModelDetails.ForceNegativeModelDetails.Select(m => m.Msg).ToList();
        }

        /// <summary>
        /// Each line is only the shared rule text. A trailing separator, left when the rule ends
        /// with a condition list and has no expressions, is removed.
        /// </summary>
        private string GetForcePositiveModelFormatedInfo()
        {
            if (!InitCheck(brRuleModelDetails.ForcePositiveModelDetails))
            {
                return string.Empty;
            }
            StringBuilder formatBuilder = new StringBuilder();
            try
            {
                formatBuilder.Append(ResManager.GetStrOrId("IDS_SET_FORCE_POSITIVE"))
               .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"))
               
               .AppendLine();
                foreach (var model in brRuleModelDetails.ForcePositiveModelDetails)
                {
                    string strRule = GetModelRuleStr(model);
                    if (strRule.EndsWith(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA")))
                    {
                        // Removes the last occurrence, which EndsWith has just shown to sit at the
                        // very end.
                        strRule = strRule.Remove(strRule.LastIndexOf(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA")), ResManager.GetStrOrId("IDS_SEPARATOR_COMMA").Length);
                    }

                    formatBuilder.Append(strRule);
                    formatBuilder.AppendLine();
                }

            }
            catch (Exception ex)
            {
                Quavito.Hematology.Logger.GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            return formatBuilder.ToString();
        }

        /// <summary>
        /// Msg of each force positive model, in list order.
        /// </summary>
        private List<string> GetForcePositiveModelBriefFormatedInfo()
        {
            if (!InitCheck(brRuleModelDetails.ForcePositiveModelDetails))
            {
                return new List<string>();
            }
            return brRuleModelDetails.ForcePositiveModelDetails.Select(m => m.Msg).ToList();
        }

        /// <summary>
        /// Each line is the rule text, then the model's delta-check sub-expressions, then an arrow
        /// and the localized recheck instruction.
        /// </summary>
        private string GetForceMicroCheckModelFormatedInfo()
        {
            if (!InitCheck(brRuleModelDetails.ForceMicroCheckModelDetails))
            {
                return string.Empty;
            }
            StringBuilder formatBuilder = new StringBuilder();
            try
            {
                formatBuilder.Append(ResManager.GetStrOrId("IDS_SET_FORCE_MICROCHECK"))
                .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"))
                .AppendLine();
                foreach (var model in brRuleModelDetails.ForceMicroCheckModelDetails)
                {
                    formatBuilder.Append(GetModelRuleStr(model));
                    StringBuilder sbDeltaCheck = new StringBuilder();

                    foreach (var submodel in model.DeltaCheckExpression)
                    {
                        var absValue = submodel.AbsValue == null ? string.Empty : submodel.AbsValue.ToString();
                        var percentValue = submodel.PerValue == null ? string.Empty : submodel.PerValue.ToString();
                        var changeTypeStr = ChangeTypeStrDic[submodel.ChangeType] == null ? string.Empty : ChangeTypeStrDic[submodel.ChangeType];
                        string paramName = ParaNameWords.ParamIdsMap.ContainsKey(submodel.Name) ?
                           ResManager.GetStrOrId(ParaNameWords.ParamIdsMap[submodel.Name]) : submodel.Name;
                        // Each sub-expression is wrapped in parentheses and followed by a
                        // separator, in the > and AND form of the normal delta-check block. Unlike
                        // that block, it is written even with no change-type label or no
                        // threshold.
                        sbDeltaCheck.Append("(")
                            .Append("[" + paramName + "]")
                            .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"))
                            .Append(submodel.TimeRange + ResManager.GetStrOrId("IDS_SEPARATOR_BLANK") + ResManager.GetStrOrId("IDS_SAMPLE_INFO_AGE_UNIT_DAY"))
                            .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"))
                            .Append(changeTypeStr)
                            .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"))
                            .Append(string.IsNullOrEmpty(absValue) ? string.Empty : ResManager.GetStrOrId("IDS_SET_DELTACHECK_VALUE") + ">" + absValue)
                            .Append(string.IsNullOrEmpty(absValue) || string.IsNullOrEmpty(percentValue) ? string.Empty : " AND ")
                            .Append(string.IsNullOrEmpty(percentValue) ? string.Empty : ResManager.GetStrOrId("IDS_SET_DELTACHECK_PERCENTAGE") + ">" + percentValue)
                            .Append(")")
                            .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"));
                    }
                    string strDeltaCheckModel = sbDeltaCheck.ToString();
                    // The separator after the last sub-expression is dropped and the group is
                    // wrapped once more, so two sub-expressions X and Y give ((X) sep (Y)) with no
                    // spaces.
                    if (!string.Empty.Equals(strDeltaCheckModel))
                    {
                        strDeltaCheckModel = strDeltaCheckModel.Remove(strDeltaCheckModel.LastIndexOf(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA")), ResManager.GetStrOrId("IDS_SEPARATOR_COMMA").Length);
                        formatBuilder.Append("(")
                            .Append(strDeltaCheckModel)
                            .Append(")");
                    }
                    // An empty or unknown instruction gives an empty string, so the line then ends
                    // with the bare arrow.
                    formatBuilder.Append("->")
                        .Append(ToRecheckInstructionText(model.RecheckInstruction))
                        .AppendLine();
                        // If the rule text ended with a separator and no delta checks followed,
                        // the arrow would come right after that separator; this removes it, across
                        // the whole builder.
                        formatBuilder = formatBuilder.Replace(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA") + "->","->");
                }
            }
            catch (Exception ex)
            {
                Quavito.Hematology.Logger.GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            return formatBuilder.ToString();
        }

        /// <summary>
        /// Msg of each ForceMicroCheck model, in list order.
        /// </summary>
        private List<string> GetForceMicroCheckModelBriefFormatedInfo()
        {
            if (!InitCheck(brRuleModelDetails.ForceMicroCheckModelDetails))
            {
                return new List<string>();
            }
            return brRuleModelDetails.ForceMicroCheckModelDetails.Select(m => m.Msg).ToList();
        }

        /// <summary>
        /// Returns true only when modelList has at least one entry. The list itself must not be
        /// null; an empty list means the section has nothing to show.
        /// </summary>
        private bool InitCheck<T>(List<T> modelList)
        {
            if (null == brRuleModelDetails)
            {
                throw new ArgumentNullException("BloodRoutineRuleModelDetails");
            }
            if (modelList.Count <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the common start of force negative, force positive and ForceMicroCheck lines in
        /// this order: msg-or-name label, first-time marker, include conditions, exclude
        /// conditions, parameter expression, flag expression, and a trailing relation for the delta
        /// checks a caller may add.
        /// </summary>
        private string GetModelRuleStr(RuleCtrModel model)
        {
            StringBuilder formatBuilder = new StringBuilder();
            try
            {
                formatBuilder.Append(GetMsgOrRuleName(model.Msg, model.Name));
                // The marker ends with a separator, so what follows reads as the next item of a
                // list.
                if (model.FirstTimeHit)
                {
                    formatBuilder.Append(ResManager.GetStrOrId("IDS_SET_RULE_FIRST_TIME")).Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"));
                };
                string includeStr = GetIncludeConditonInfo(model);
                if (!string.IsNullOrEmpty(includeStr))
                {
                    formatBuilder.Append(includeStr);
                }
                string excludeStr = GetExludeConditonInfo(model);
                if (!string.IsNullOrEmpty(excludeStr))
                {
                    formatBuilder.Append(excludeStr);
                }

                // Both expressions are stored with ids in brackets and are turned into display
                // text before being wrapped in parentheses.
                string strParamRule = ParamRuleToView(model.InnerParameterExpression);
                if (!string.Empty.Equals(strParamRule))
                {
                    formatBuilder.Append("(").Append(strParamRule).Append(")");
                }
                string strFlagRule = FlagRuleToView(model.InnerFlagExpression);
                // LogicalRelation1 appears only between two non-empty expressions, giving (P) rel
                // (F); when only one expression exists it is omitted.
                if (!string.Empty.Equals(strFlagRule) && !string.Empty.Equals(strParamRule))
                {
                    formatBuilder.Append(" ").Append(model.LogicalRelation1).Append(" ");
                }
                if (!string.Empty.Equals(strFlagRule))
                {
                    formatBuilder.Append("(").Append(strFlagRule).Append(")");
                }
                // LogicalRelation2 is added with a space on each side when at least one expression
                // exists and the model has delta checks. Within these formatters, only the
                // ForceMicroCheck block writes those delta checks after it.
                if ((!string.Empty.Equals(strParamRule) || !string.Empty.Equals(strFlagRule)) && model.DeltaCheckExpression.Count > 0)
                {
                    formatBuilder.Append(" ").Append(model.LogicalRelation2).Append(" ");
                }
            }
            catch (Exception ex)
            {
                Quavito.Hematology.Logger.GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            return formatBuilder.ToString();
        }

        /// <summary>
        /// Lists the exclusion fields, each followed by a separator, then wraps the whole list in
        /// parentheses behind the localized exemption label and colon, with the closing parenthesis
        /// placed before the last separator.
        /// </summary>
        private string GetExludeConditonInfo(RuleCtrModel model)
        {
            StringBuilder formatBuilder = new StringBuilder();
            ExcludeCondition allInExlude = model.Exclude;
            if (null == allInExlude)
            {
                return string.Empty;
            }
            try
            {
                // A missing rack bound becomes an empty string and leaves its side of the range
                // empty.
                var rackIdLower = allInExlude.RackIdLower == null ? string.Empty : allInExlude.RackIdLower.ToString();
                var rackIdUpper = allInExlude.RackIdUpper == null ? string.Empty : allInExlude.RackIdUpper.ToString();

                foreach(string dept in allInExlude.Depts)
                {
                    formatBuilder.Append(GetFormatStringWithComma(dept));
                }  
              
                formatBuilder.Append(GetFormatStringWithComma(allInExlude.PatientArea));
                formatBuilder.Append(GetFormatStringWithComma(allInExlude.SpecimenType));
                formatBuilder.Append(GetFormatStringWithComma(allInExlude.PatientType));


                // A sample-id range is shown when either bound is set; with only an upper bound,
                // the brackets hold just the separator and that bound.
                if (!string.IsNullOrEmpty(allInExlude.SampleIdLower) || !string.IsNullOrEmpty(allInExlude.SampleIdUpper))
                {
                    formatBuilder.Append("(")
                        .Append(ResManager.GetStrOrId("IDS_TITLE_SAMPLEID"))
                        .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"))
                        .Append("[").Append(allInExlude.SampleIdLower)
                        .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"))
                        .Append(allInExlude.SampleIdUpper).Append("]")
                        .Append(")").Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"));
                }

                if (!string.IsNullOrEmpty(rackIdLower) || !string.IsNullOrEmpty(rackIdUpper))
                {
                    formatBuilder.Append("(")
                        .Append(ResManager.GetStrOrId("IDS_SHELFNO"))
                        .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"))
                        .Append("[").Append(rackIdLower).Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"))
                        .Append(rackIdUpper).Append("]").Append(")").Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"));
                }

                formatBuilder.Append(GetFormatStringWithComma(allInExlude.Remarks));
                formatBuilder.Append(GetFormatStringWithComma(allInExlude.DiagnosisInfo));

                // Nothing is wrapped when no field produced text, so an exclude condition with all
                // fields empty adds nothing to the rule.
                if (!string.Empty.Equals(formatBuilder.ToString()))
                {
                    formatBuilder.Insert(0, "(" + ResManager.GetStrOrId("IDS_SET_EXEMPTION_CONDITION")+ResManager.GetStrOrId("IDS_SEPARATOR_COLON"));
                    // Every appended piece ends with the separator, so the last separator starts
                    // at Length minus its length. For example, the text (label:D1 sep becomes
                    // (label:D1) sep.
                    formatBuilder.Insert(formatBuilder.ToString().Length - ResManager.GetStrOrId("IDS_SEPARATOR_COMMA").Length, ")");                  
                }
            }
            catch (Exception ex)
            {
                Quavito.Hematology.Logger.GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            return formatBuilder.ToString();
        }

        /// <summary>
        /// Same fields as the exclude conditions plus visit type, gender and age range, but
        /// returned with no wrapper. Each piece ends with the separator, so non-empty output always
        /// ends with one, which the callers of GetModelRuleStr trim or collapse.
        /// </summary>
        private string GetIncludeConditonInfo(RuleCtrModel model)
        {
            StringBuilder formatBuilder = new StringBuilder();
            IncludeCondition allInInclude = model.Include;
            if (null == allInInclude)
            {
                return string.Empty;
            }
            try
            {
                var ageLower = allInInclude.AgeLowerLimit == null ? string.Empty : allInInclude.AgeLowerLimit.ToString();
                var ageUpper = allInInclude.AgeUpperLimit == null ? string.Empty : allInInclude.AgeUpperLimit.ToString();
                var rackIdLower = allInInclude.RackIdLower == null ? string.Empty : allInInclude.RackIdLower.ToString();
                var rackIdUpper = allInInclude.RackIdUpper == null ? string.Empty : allInInclude.RackIdUpper.ToString();
                // AgeType.None gives no unit text, leaving only the number and the blank.
                var ageLowerLimitUnit = allInInclude.AgeLowerLimitUnit == AgeType.None ? string.Empty : EnumHelper.GetAgeTypeStr(allInInclude.AgeLowerLimitUnit);
                var ageUpperLimitUnit = allInInclude.AgeUpperLimitUnit == AgeType.None ? string.Empty : EnumHelper.GetAgeTypeStr(allInInclude.AgeUpperLimitUnit);

                formatBuilder.Append(GetFormatStringWithComma(VisitTypeStrDic[allInInclude.Visit]));
                formatBuilder.Append(GetFormatStringWithComma(allInInclude.Gender));

                // Lower bound 18 with a unit and no upper bound gives [18 blank unit sep] sep; a
                // missing bound leaves its side of the brackets empty.
                if (!string.IsNullOrEmpty(ageLower) || !string.IsNullOrEmpty(ageUpper))
                {
                    formatBuilder.Append("[");
                    formatBuilder.Append(string.IsNullOrEmpty(ageLower) ? string.Empty : ageLower + ResManager.GetStrOrId("IDS_SEPARATOR_BLANK") + ageLowerLimitUnit);
                    formatBuilder.Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"));
                    formatBuilder.Append(string.IsNullOrEmpty(ageUpper) ? string.Empty : ageUpper + ResManager.GetStrOrId("IDS_SEPARATOR_BLANK") + ageUpperLimitUnit);
                    formatBuilder.Append("]").Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"));
                }

                // Each department is listed as its own item.
                foreach (string dept in allInInclude.Depts)
                {
                    formatBuilder.Append(GetFormatStringWithComma(dept));
                }  
                formatBuilder.Append(GetFormatStringWithComma(allInInclude.PatientArea));
                formatBuilder.Append(GetFormatStringWithComma(allInInclude.SpecimenType));
                formatBuilder.Append(GetFormatStringWithComma(allInInclude.PatientType));

                if (!string.IsNullOrEmpty(allInInclude.SampleIdLower) || !string.IsNullOrEmpty(allInInclude.SampleIdUpper))
                {
                    formatBuilder.Append("(")
                        .Append(ResManager.GetStrOrId("IDS_TITLE_SAMPLEID"))
                        .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"))
                        .Append("[").Append(allInInclude.SampleIdLower)
                        .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"))
                        .Append(allInInclude.SampleIdUpper).Append("]")
                        .Append(")").Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"));
                }

                if (!string.IsNullOrEmpty(rackIdLower) || !string.IsNullOrEmpty(rackIdUpper))
                {
                    formatBuilder.Append("(")
                        .Append(ResManager.GetStrOrId("IDS_SHELFNO"))
                        .Append(ResManager.GetStrOrId("IDS_SEPARATOR_COLON"))
                        .Append("[").Append(rackIdLower).Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"))
                        .Append(rackIdUpper).Append("]").Append(")").Append(ResManager.GetStrOrId("IDS_SEPARATOR_COMMA"));
                }

                formatBuilder.Append(GetFormatStringWithComma(allInInclude.Remarks));
                formatBuilder.Append(GetFormatStringWithComma(allInInclude.DiagnosisInfo));

            }
            catch (Exception ex)
            {
                Quavito.Hematology.Logger.GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            return formatBuilder.ToString();
        }

        /// <summary>
        /// Adds the localized separator after a non-empty value; null or empty values add nothing,
        /// so no empty items or doubled separators come from them.
        /// </summary>
        private string GetFormatStringWithComma(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }
            return str + ResManager.GetStrOrId("IDS_SEPARATOR_COMMA");
        }

        /// <summary>
        /// Turns a stored parameter expression into display text. Every [id], for each id value in
        /// ParamIdsMap, becomes [localized text of id], and then the MUL and POW tokens become ×
        /// and ^. For example, [k]MUL2, with k a value of the map, becomes [text of k]×2.
        /// </summary>
        public string ParamRuleToView(string transExp)
        {
            if (string.IsNullOrEmpty(transExp))
            {
                return string.Empty;
            }
            string viewExp = string.Empty;
            string temp = transExp;
            var paramIds = ParaNameWords.ParamIdsMap.Values.ToList();

            foreach (var paramId in paramIds)
            {
                // Each pass works on the previous pass's output, so the replacements build up
                // across all ids.
                viewExp = temp.Replace("[" + paramId + "]", "[" + ResManager.GetString(paramId) + "]");
                temp = viewExp;
            }

            // Tokens are replaced only after the ids, so the replacement also acts on the
            // localized names written in.
            viewExp = viewExp.Replace(transMul, ViewMul);
            viewExp = viewExp.Replace(transPow, ViewPow);
            return viewExp;
        }

        /// <summary>
        /// Same bracketed-id replacement as ParamRuleToView, applied to the flag expression with
        /// the abnormal alert map and without token replacement; the result is trimmed.
        /// </summary>
        public string FlagRuleToView(string transExp)
        {
            if (string.IsNullOrEmpty(transExp))
            {
                return string.Empty;
            }
            string viewExp = string.Empty;
            string temp = transExp;

            // A new DictionaryService is created on every call, and the values of its alert map
            // are the ids searched for.
            var flagDictionary = new DictionaryService().GetAbnormalAlertMap();     

            foreach (var kv in flagDictionary)
            {
                viewExp = temp.Replace("[" + kv.Value + "]", "[" + ResManager.GetString(kv.Value) + "]");
                temp = viewExp;
            }
            return viewExp.Trim();
        }

        /// <summary>
        /// Maps a recheck instruction key to its localized text through
        /// RecheckInstructionWords.InstructionIDSMap; an empty input, a null map or an unknown key
        /// each give an empty string.
        /// </summary>
        public string ToRecheckInstructionText(string instruction)
        {
            if (string.IsNullOrEmpty(instruction))
            {
                return string.Empty;
            }
            Dictionary<string, string> instructionIDSMap = null;
            bool found = false;
            string ids = string.Empty;
            instructionIDSMap = RecheckInstructionWords.InstructionIDSMap;
            if (instructionIDSMap == null)
            {
                return string.Empty;
            }
            found = instructionIDSMap.ContainsKey(instruction);
            if (!found)
            {
                return string.Empty;
            }
            ids = instructionIDSMap[instruction];

            return ResManager.GetStrOrId(ids);
        }

    }
}
