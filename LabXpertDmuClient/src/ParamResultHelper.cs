/*
 * Formats hematology parameter results for display and builds the ordered list of parameters that
 * a report, research, microscopic, HbA1c or history-trend view shows. Digit counts and display
 * ranges come from the unit conversion table in DictionaryServiceOP, which is cached in a static
 * field the first time it is available. Numbers are turned into "F<n>" format strings, and those
 * strings drive both the text shown and the rounding used for high/low alarms. The display-list
 * methods first flatten and de-duplicate the parameter models with GetTestParams. They then order
 * the models by the lists in DisplayConfigHelper, add custom parameters, and for report views drop
 * parameters whose result is the empty sentinel.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public static class ParamResultHelper
    {
        /// <summary>
        /// Static cache of the unit conversion table, filled lazily from DictionaryServiceOP. While
        /// the source still returns null, each later lookup tries again; once a list is stored it
        /// is never refreshed.
        /// </summary>
        private static List<UnitConvertInfo> unitConvertInfos;
        #region 数据格式
        /// <summary>
        /// 获取结果按当前系统语言文化格式显示
        /// </summary>
        /// <param name="orignalValue">原始值，不能是 null</param>
        /// <returns>格式化后的值</returns>
        public static string GetCurrentCultureFormattedValueStr(string orignalValue)
        {
            // Null and empty input both give an empty string, so no exception is thrown here.
            if (string.IsNullOrEmpty(orignalValue))
            {
                return string.Empty;
            }

            string formattedValue = orignalValue;// 初始化返回值为原始值

            double value;

            string decimalSepprator = CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator;

            // The position of the last invariant '.' sets how many decimals to keep. For "12.50"
            // it is 2, so digital = 5 - 2 - 1 = 2; with no '.', digital stays 0 and the format is
            // "F0".
            int decimalPartLengh = orignalValue.LastIndexOf(decimalSepprator);

            int digital = 0;

            if (decimalPartLengh >= 0)
            {
                digital = orignalValue.Length - decimalPartLengh - 1;
            }

            // Text that cannot be parsed as an invariant-culture number is returned unchanged.
            if (!double.TryParse(orignalValue, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
            {
                return formattedValue;
            }

            string stringFormat = string.Format(CultureInfo.CurrentCulture, "F{0}", digital);
            // Only the decimal separator changes, while the decimal count of the input is kept.
            // For example, "12.50" becomes "12,50" under a culture that uses a comma.
            formattedValue = value.ToString(stringFormat, CultureInfo.CurrentCulture);
            return formattedValue;
        }

        /// <summary>
        /// 当前系统语言文化下科学计数法展示数值的C#程序格式化字符串
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="paramUnit"></param>
        /// <param name="addDigit"></param>
        /// <returns></returns>
        public static string GetResultFormat(string paramName, string paramUnit, int addDigit = 0)
        {
            // Reloads the cached table only while it is still null.
            if (unitConvertInfos == null)
            {
                unitConvertInfos = DictionaryServiceOP.UnitConvertInfos;
            }

            if (unitConvertInfos != null)
            {
                var unitConvertInfo = unitConvertInfos.FirstOrDefault(p => p.ParamName == paramName && p.Unit == paramUnit);

                if (unitConvertInfo != null)
                {
                    // The base digit count comes from the table and addDigit is added to it. Digit
                    // 2 with addDigit 1 gives "F3".
                    return string.Format("F{0}", unitConvertInfo.Digit + addDigit);
                }
            }

            // An empty string means no matching name and unit pair. Callers such as GetDispValue
            // then fall back to plain ToString and skip rounding.
            return string.Empty;
        }
        /// <summary>
        /// 当前系统语言文化下科学计数法展示数值的C#程序格式化字符串
        /// </summary>
        /// <param name="model"></param>
        /// <param name="addDigit"></param>
        /// <returns></returns>
        public static string GetResultFormat(ParamModel model, int addDigit = 0)
        {
            if (model == null)
            {
                return string.Empty;
            }

            // Custom parameters carry their own digit count and are not looked up in the
            // conversion table.
            if (model.IsCustomParam())
            {
                return string.Format("F{0}", model.CustomParamDispalyDigital + addDigit);
            }

            return GetResultFormat(model.Name, model.Unit, addDigit);
        }

        /// <summary>
        /// 获取参数小数点显示位数
        /// </summary>
        /// <param name="paramName"></param>
        /// <param name="paramUnit"></param>
        /// <param name="addDigit"></param>
        /// <returns></returns>
        public static int GetResultDigit(string paramName, string paramUnit, int addDigit = 0)
        {
            if (unitConvertInfos == null)
            {
                unitConvertInfos = DictionaryServiceOP.UnitConvertInfos;
            }

            if (unitConvertInfos != null)
            {
                var unitConvertInfo = unitConvertInfos.FirstOrDefault(p => p.ParamName == paramName && p.Unit == paramUnit);

                if (unitConvertInfo != null)
                {
                    return unitConvertInfo.Digit + addDigit;
                }
            }

            // -1 is the sentinel for an unknown name and unit pair, so callers must check it
            // before using it as a digit count.
            return -1;
        }

        /// <summary>
        /// 根据参数名和参数单位得到"参数定义-结果显示范围"
        /// </summary>
        /// <param name="paramName">参数名</param>
        /// <param name="paramUnit">参数单位</param>
        /// <returns></returns>
        public static ParamDisplayRange GetParamDisplayRange(string paramName, string paramUnit)
        {
            if (unitConvertInfos == null)
            {
                unitConvertInfos = DictionaryServiceOP.UnitConvertInfos;
            }

            // The entry is matched on both name and requested unit. Its min and max display values
            // are stored in a default unit, so they are converted below.
            var unitConvertInfo = unitConvertInfos.FirstOrDefault(p => p.ParamName.Equals(paramName) && p.Unit.Equals(paramUnit));

            if (unitConvertInfo == null)
            {
                return null;
            }

            // Converts the stored minimum from MinDisplayOrMaxDisplayDefaultUnit into the
            // requested unit, passing the raw minimum as the last argument as well. The conversion
            // reads DictionaryServiceOP.UnitConvertInfos directly, not the cache.
            double minValue = (double)UnitConvertor.ConvertParamValue(DictionaryServiceOP.UnitConvertInfos,
                paramName,
                unitConvertInfo.MinDisplayValue,
                unitConvertInfo.MinDisplayOrMaxDisplayDefaultUnit,
                paramUnit,
                unitConvertInfo.MinDisplayValue);

            double maxValue = (double)UnitConvertor.ConvertParamValue(DictionaryServiceOP.UnitConvertInfos,
                paramName,
                unitConvertInfo.MaxDisplayValue,
                unitConvertInfo.MinDisplayOrMaxDisplayDefaultUnit,
                paramUnit,
                unitConvertInfo.MaxDisplayValue);

            return new ParamDisplayRange(minValue, maxValue);
        }

        /// <summary>
        /// Looks up the unit the current unit suite assigns to a parameter. A null suite or an
        /// empty name throws, and a name missing from the suite gives an empty string.
        /// </summary>
        public static string GetParamShowUnit(string paramName, Dictionary<string, string> curUnitSuit)
        {
            if (curUnitSuit == null)
            {
                throw new ArgumentNullException("curUnitSuit");
            }

            if (string.IsNullOrEmpty(paramName))
            {
                throw new ArgumentNullException("paramName");
            }

            string paramShowUnit = string.Empty;
            if (curUnitSuit.TryGetValue(paramName, out paramShowUnit))
            {
                return paramShowUnit;
            }

            return string.Empty;
        }
        #endregion
        #region 数据处理
        /// <summary>
        /// 将一组参数拼接成一个完整集合
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static List<string> ConcatParameters(params string[][] parameters)
        {
            // Starts from an empty array so that null entries in parameters can simply be skipped.
            var result = new string[] { };

            foreach (var para in parameters)
            {
                if (para != null)
                {
                    result = result.Concat(para).ToArray();
                }
            }

            // Duplicates across the inputs are removed. For example, {"A","B"}, null and {"B","C"}
            // give A, B, C.
            return result.Distinct().ToList();
        }

        /// <summary>
        /// Turns alert codes into display texts through AlertIdsMap and ResManager. Alerts with no
        /// mapping are skipped, and two alerts that resolve to the same text appear once. A null
        /// array returns null rather than an empty list.
        /// </summary>
        public static List<string> GetAlertString(AbnormalAlert[] alerts)
        {
            if (alerts == null)
            {
                return null;
            }

            Dictionary<AbnormalAlert, string> alertIdIdsMap = DictionaryServiceOP.AlertIdsMap;
            var alertList = new List<string>();
            string value;
            foreach (var alert in alerts)
            {
                if (alertIdIdsMap.ContainsKey(alert))
                {
                    value = ResManager.GetStrOrId(alertIdIdsMap[alert]);
                    if (!alertList.Contains(value))
                    {
                        alertList.Add(value);
                    }
                }
            }

            return alertList;
        }

        /// <summary>
        /// Builds the text of a QC result. A valid result is prefixed with the alarm text and a
        /// space, or with a single space when there is no alarm, and is rounded with the
        /// parameter's format. For an invalid result the alarm stays None.
        /// </summary>
        public static string GetDispValue(SampleFormattingSpecification formattingSpec, IList<QCParamRefLimit> refLimits, QCPointParamFinalResult finalResult,
    out HighLowAlaram alarm)
        {
            alarm = HighLowAlaram.None;
            string value = string.Empty;
            if (finalResult.IsResultValid)
            {
                string fmt = ParamResultHelper.GetResultFormat(finalResult.Name, finalResult.Unit);

                string alarmMark = " ";
                if (refLimits != null)
                {
                    // The reference limit is matched on parameter name only.
                    var refLimit = refLimits.FirstOrDefault(p => p.ParamName == finalResult.Name);
                    if (refLimit != null)
                    {
                        alarm = ParamResultHelper.CalcHighLowAlarm((double)finalResult.Result, refLimit, fmt);
                        // The alarm text goes in front of the space, so the value always follows
                        // one separating space.
                        alarmMark = ParamResultHelper.GetHighLowAlarmString(alarm, formattingSpec) + alarmMark;
                    }
                }
                value = alarmMark + (string.IsNullOrEmpty(fmt) ? finalResult.Result.ToString() : ((double)finalResult.Result).ToString(fmt));
            }
            else
            {
                // An invalid numeric result shows nothing, while any other result object, for
                // example a text marker, is shown after a space.
                value = finalResult.Result is double ? string.Empty : " " + finalResult.Result.ToString();
            }

            return value;
        }

        /// <summary>
        /// Compares a result with refValue plus or minus limit after rounding all three numbers
        /// with fmt. A value that is equal to a bound once rounded counts as normal.
        /// </summary>
        public static HighLowAlaram CalcHighLowAlarm(double result, QCParamRefLimit refLimit,
            string fmt)
        {
            // Rounding goes through ToString(fmt) and double.Parse, both in the current culture.
            // With "F1", 12.04 becomes 12.0 and 12.06 becomes 12.1.
            double value = string.IsNullOrEmpty(fmt) ? result : double.Parse(result.ToString(fmt));
            double errorValue = DictionaryServiceOP.ParamConstValues.EmptyParamValue;
            // Both bounds start at the empty-value sentinel. If either RefValue or Limit is null
            // they stay there, and no alarm can be raised.
            double lowValue = errorValue;
            double highValue = errorValue;

            if (refLimit.RefValue != null && refLimit.Limit != null)
            {
                double refValue = string.IsNullOrEmpty(fmt) ? refLimit.RefValue.Value : double.Parse(refLimit.RefValue.Value.ToString(fmt));
                double limit = string.IsNullOrEmpty(fmt) ? refLimit.Limit.Value : double.Parse(refLimit.Limit.Value.ToString(fmt));

                lowValue = refValue - limit;
                // The lower bound is floored at 0. With ref 1.0 and limit 2.0 the range is [0,
                // 3.0].
                lowValue = lowValue < 0 ? 0 : lowValue;
                highValue = refValue + limit;
            }

            // Epsilon tolerance means a value must lie strictly outside a bound. With ref 10.0,
            // limit 2.0 and "F1", 12.06 rounds to 12.1 and is High, while 12.04 rounds to 12.0 and
            // is None.
            bool low = lowValue != errorValue && value - lowValue < -double.Epsilon;
            bool high = highValue != errorValue && value - highValue > double.Epsilon;
            // Low is tested first, so it wins if both flags were ever set.
            if (low)
            {
                return HighLowAlaram.Low;
            }
            else if (high)
            {
                return HighLowAlaram.High;
            }

            return HighLowAlaram.None;
        }

        public static string GetHighLowAlarmString(HighLowAlaram alarm,
            SampleFormattingSpecification formattiongSpec)
        {
            // A null specification falls back to the default one, so the caller does not need to
            // supply it.
            formattiongSpec = formattiongSpec == null ? SampleFormattingSpecification.CreateDefault() : formattiongSpec;
            return formattiongSpec.GetHighLowAlarmText(alarm);
        }
        #endregion

        #region 参数界面化

        /// <summary>
        /// Entry point for building display lists. HbA1c reports use their own ordering and never
        /// get custom parameters or the empty-result filter.
        /// </summary>
        public static List<ParamDisplayDescription> GetDisplayParams(ReportType reportType, ParamUseType type, List<ParamModel[]> paramObjectses, List<ParamModel[]> customParamObjects, bool isHistoryTrend = false)
        {
            if (reportType == ReportType.HbA1c)
            {
                return GetA1cDisplayParams(type, paramObjectses, isHistoryTrend);
            }

            var dispalyParams = GetDisplayParams(type, paramObjectses, customParamObjects, isHistoryTrend);

            // Report views keep only parameters that have a real result, checking regular and
            // custom models together.
            if (ParamUseType.RePort == type)
            {
                List<ParamModel> objList = GetTestParams(paramObjectses);
                List<ParamModel> customParamObjList = GetTestParams(customParamObjects);
                if (customParamObjList != null)
                    objList.AddRange(customParamObjList);
                return FilterNullDisplayParams(dispalyParams, objList);
            }

            return dispalyParams;
        }

        public static List<ParamDisplayDescription> GetA1cDisplayParams(ParamUseType type, List<ParamModel[]> paramObjectses, bool isHistoryTrend = false)
        {
            var dispalyParams = new List<ParamDisplayDescription>();
            // No test models means an empty list, and UIHelper is not consulted.
            if (paramObjectses == null || paramObjectses.Count <= 0)
            {
                return dispalyParams;
            }

            List<ParamModel> objList = GetTestParams(paramObjectses);
            string[] a1cParamsArr = UIHelper.GetA1CDisplayParameters();
            if (objList.Count > 0 && a1cParamsArr != null)
            {
                // Configured A1c parameters come first, in configured order, if a model of the
                // requested use type exists. Any other models of that use type follow in model
                // order with the three extra flags set to false.
                dispalyParams.AddRange(a1cParamsArr.Where(p => objList.Any(d => d.Name == p && d.ParamUseType == type)).Select(p => new ParamDisplayDescription(p, type, ReportType.HbA1c)));
                dispalyParams.AddRange(objList.Where(p => p.ParamUseType == type && !a1cParamsArr.Contains(p.Name)).Select(p => new ParamDisplayDescription(p.Name, type, ReportType.HbA1c, false, false, false)));

            }
            return dispalyParams;
        }

        public static List<ParamDisplayDescription> GetDisplayParams(ParamUseType type, List<ParamModel[]> paramObjectses, List<ParamModel[]> customParamObjects, bool isHistoryTrend = false)
        {
            var dispalyParams = new List<ParamDisplayDescription>();
            // Without regular parameters the result is empty and custom parameters are not added
            // either.
            if (paramObjectses == null || paramObjectses.Count <= 0)
            {
                return dispalyParams;
            }

            List<ParamModel> objList = GetTestParams(paramObjectses);
            if (objList.Count > 0)
            {
                // Only RePort, Research and Micro produce entries here. Any other use type leaves
                // the list empty, so AddCustomDisplayParams then adds nothing.
                switch (type)
                {
                    case ParamUseType.RePort:
                        dispalyParams.AddRange(GetRePortDisplayParams(objList, isHistoryTrend));
                        break;

                    case ParamUseType.Research:
                        dispalyParams.AddRange(GetResearchDisplayParams(objList));
                        break;

                    case ParamUseType.Micro:
                        dispalyParams.AddRange(GetMicroDisplayParams(objList));
                        break;
                }
            }

            // Custom parameters are merged after the standard list is built because their position
            // depends on that list's contents.
            AddCustomDisplayParams(dispalyParams, type, GetTestParams(customParamObjects), isHistoryTrend);

            return dispalyParams;
        }

        private static void AddCustomDisplayParams(List<ParamDisplayDescription> list, ParamUseType type, List<ParamModel> customParamObjects, bool isHistoryTrend)
        {
            // Custom parameters are added only next to at least one standard parameter.
            if (list == null || list.Count <= 0)
            {
                return;
            }

            if (customParamObjects == null || customParamObjects.Count <= 0)
            {
                return;
            }

            List<ParamDisplayDescription> customDispalyParams = GetCustomDisplayParams(customParamObjects);
            // History-trend views append custom parameters at the end whatever the use type.
            if (isHistoryTrend)
            {
                list.AddRange(customDispalyParams);
                return;
            }

            // Outside history trends, only research views show custom parameters, placed right
            // after the last CRP or SAA entry. For example, [CRP, SAA, X] gets them at index 2.
            // With no such entry they go first, and report and micro views get none.
            if (type == ParamUseType.Research)
            {
                int index = list.FindLastIndex(p =>
                        DictionaryServiceOP.CrpParams.Contains(p.Name) ||
                        DictionaryServiceOP.SaaParams.Contains(p.Name));
                index = index < 0 ? 0 : index + 1;
                list.InsertRange(index, customDispalyParams);
            }
        }

        /// <summary>
        /// Flattens the model arrays into one list and never returns null. A model is kept only if
        /// no earlier model has the same name and use type, so the first one wins. Null or empty
        /// arrays are skipped.
        /// </summary>
        private static List<ParamModel> GetTestParams(List<ParamModel[]> paramObjectses)
        {
            if (paramObjectses == null)
            {
                return new List<ParamModel>();
            }

            var reportParamObjs = new List<ParamModel>();

            foreach (ParamModel[] arr in paramObjectses)
            {
                if (arr != null && arr.Length > 0)
                {
                    foreach (ParamModel paramObject in arr)
                    {
                        if (!reportParamObjs.Exists(p => p.Name == paramObject.Name && p.ParamUseType == paramObject.ParamUseType))
                        {
                            reportParamObjs.Add(paramObject);
                        }
                    }
                }
            }

            return reportParamObjs;
        }


        private static List<ParamDisplayDescription> GetResearchDisplayParams(List<ParamModel> objList)
        {
            var reportDisplayParams = new List<ParamDisplayDescription>();
            // The configured research order decides the sequence, and only Research-type models
            // are listed.
            List<string> researchOrderParams = DisplayConfigHelper.Instance.ResearchParamsOrder.ToList();
            foreach (string paramName in researchOrderParams)
            {
                if (objList.Exists(p => p.Name == paramName && p.ParamUseType == ParamUseType.Research))
                {
                    reportDisplayParams.Add(new ParamDisplayDescription(paramName, ParamUseType.Research, ReportType.BloodRoutine));
                }
            }

            return reportDisplayParams;
        }

        private static List<ParamDisplayDescription> GetRePortDisplayParams(List<ParamModel> objList, bool isHistoryTrend)
        {
            var reportDisplayParams = new List<ParamDisplayDescription>();

            // CRP variants and SAA always come first, in this fixed order. Crp, DefaultCrp and Saa
            // are taken whatever their use type; HSCrp and ConCrp only as RePort.
            reportDisplayParams.AddRange(objList.Where(p => p.Name == DictionaryServiceOP.ParamNameWords.Crp).Select(p => new ParamDisplayDescription(p.Name, ParamUseType.RePort, ReportType.BloodRoutine)));

            reportDisplayParams.AddRange(objList.Where(p => p.Name == DictionaryServiceOP.ParamNameWords.DefaultCrp).Select(p => new ParamDisplayDescription(p.Name, ParamUseType.RePort, ReportType.BloodRoutine)));

            reportDisplayParams.AddRange(objList.Where(p => p.Name == DictionaryServiceOP.ParamNameWords.HSCrp &&
                                                           p.ParamUseType == ParamUseType.RePort).Select(p => new ParamDisplayDescription(p.Name, ParamUseType.RePort, ReportType.BloodRoutine)));

            reportDisplayParams.AddRange(objList.Where(p => p.Name == DictionaryServiceOP.ParamNameWords.ConCrp &&
                                                               p.ParamUseType == ParamUseType.RePort).Select(p => new ParamDisplayDescription(p.Name, ParamUseType.RePort, ReportType.BloodRoutine)));

            reportDisplayParams.AddRange(objList.Where(p => p.Name == DictionaryServiceOP.ParamNameWords.Saa).Select(p => new ParamDisplayDescription(p.Name, ParamUseType.RePort, ReportType.BloodRoutine)));

            // The BL order is always used, and the BD order is appended except in history trends.
            List<string> mandatoryOrderParams = DisplayConfigHelper.Instance.BlReportParamsOrder.ToList();
            if (!isHistoryTrend)
            {
                mandatoryOrderParams.AddRange(DisplayConfigHelper.Instance.BdReportParamsOrder);
            }

            // "SplitLine" entries in the configured order are markers, not parameters. Each one
            // sets Split on the entry added just before it.
            string splitString = "SplitLine";
            foreach (string paramName in mandatoryOrderParams)
            {
                if (objList.Exists(p => p.Name == paramName && p.ParamUseType == ParamUseType.RePort))
                {
                    reportDisplayParams.Add(new ParamDisplayDescription(paramName, ParamUseType.RePort, ReportType.BloodRoutine));
                }
                else if (paramName == splitString && reportDisplayParams.Count > 0)
                {
                    var displayParam = reportDisplayParams[reportDisplayParams.Count - 1];
                    if (!displayParam.Split)
                    {
                        // The entry is replaced with a new object instead of having its flag set,
                        // and an entry that already has Split set is left alone.
                        reportDisplayParams[reportDisplayParams.Count - 1] = new ParamDisplayDescription(reportDisplayParams[reportDisplayParams.Count - 1].Name, ParamUseType.RePort, ReportType.BloodRoutine, true);
                    }
                }
            }


            return reportDisplayParams;
        }

        private static List<ParamDisplayDescription> GetCustomDisplayParams(List<ParamModel> customParamObjList)
        {
            if (customParamObjList == null || customParamObjList.Count <= 0)
            {
                return new List<ParamDisplayDescription>();
            }

            // Every custom model is shown under the Custom use type in the blood-routine report.
            return customParamObjList.Select(p => new ParamDisplayDescription(p.Name, ParamUseType.Custom, ReportType.BloodRoutine)).ToList();
        }

        private static List<ParamDisplayDescription> GetMicroDisplayParams(List<ParamModel> objList)
        {
            var microDisplayParams = new List<ParamDisplayDescription>();
            // Follows the configured microscopic order and handles "SplitLine" markers the same
            // way as the report list.
            string[] microOrderParams = DisplayConfigHelper.Instance.MicroParamsOrder;
            string splitString = "SplitLine";
            foreach (string paramName in microOrderParams)
            {
                // Parameters of either RePort or Research use type appear here,
                // relabelled as Microscopic.
                if (objList.Exists(p => p.Name == paramName && (p.ParamUseType == ParamUseType.RePort || p.ParamUseType == ParamUseType.Research)))
                {
                    microDisplayParams.Add(new ParamDisplayDescription(paramName, ParamUseType.Micro, ReportType.BloodRoutine));
                }
                else if (paramName == splitString && microDisplayParams.Count > 0)
                {
                    var saveParam = microDisplayParams[microDisplayParams.Count - 1];
                    if (!saveParam.Split)
                    {
                        microDisplayParams[microDisplayParams.Count - 1] = new ParamDisplayDescription(saveParam.Name, ParamUseType.Micro, ReportType.BloodRoutine, true);
                    }
                }
            }

            // Records how many ordered entries there are before abnormal parameters are added, so
            // the group header can go at that position.
            int abnormalParamCount = microDisplayParams.Count;
            foreach (ParamModel item in objList)
            {
                // Abnormal parameters are appended in model order, whatever their use type, unless
                // the ordered pass already listed them.
                if (DictionaryServiceOP.ParamNameWords.AbnormalParams.Contains(item.Name))
                {
                    if (!microDisplayParams.Exists(p => p.Name == item.Name))
                    {
                        microDisplayParams.Add(new ParamDisplayDescription(item.Name, ParamUseType.Micro, ReportType.BloodRoutine));
                    }
                }
            }

            if (microDisplayParams.Count > abnormalParamCount)
            {
                // If any abnormal parameter was added, a header entry named with the localized
                // resource text goes before them. For 3 ordered entries and 2 abnormal ones, the
                // header lands at index 3 and the list holds 6 entries.
                microDisplayParams.Insert(abnormalParamCount, new ParamDisplayDescription(ResManager.GetStrOrId("IDS_MICROSCOPIC_ABNORMAL_WBC"), ParamUseType.Micro, ReportType.BloodRoutine, false, true));
            }

            return microDisplayParams;
        }


        /// <summary>
        /// Keeps display entries, in their original order, that match a model by name whose result
        /// is either not a double or a double other than the empty-value sentinel. Use type is not
        /// compared, and an empty model list removes everything.
        /// </summary>
        private static List<ParamDisplayDescription> FilterNullDisplayParams(List<ParamDisplayDescription> srcDisplayParams, List<ParamModel> filterParamObjList)
        {
            var returnParams = new List<ParamDisplayDescription>();
            if (filterParamObjList == null || filterParamObjList.Count <= 0)
            { return returnParams; }

            foreach (var displayParam in srcDisplayParams)
            {
                int index = filterParamObjList.FindIndex(p => p.Name == displayParam.Name && (!(p.Result is double) || (double)p.Result != DictionaryServiceOP.ParamConstValues.EmptyParamValue));
                if (index != -1)
                {
                    returnParams.Add(displayParam);
                }
            }

            return returnParams;
        }
        #endregion
    }
}
