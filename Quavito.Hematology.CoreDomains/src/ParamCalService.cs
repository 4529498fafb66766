/*
 * Recalculates haematology results after edits or microscope review, and derives alarms and unit
 * conversions for them. ReCalcParams compares an edited parameter list with its source list. It
 * corrects WBC when only the NRBC percent changed, then rebuilds each absolute count (percent /
 * 100 × WBC) whose WBC or percent differs. MicroCorrectParams folds microscope cell counts into
 * percent parameters or a separate list, fills in missing percents, converts units, merges into
 * the test results in place and then runs ReCalcParams. Edits are detected by comparing values
 * formatted through UnitConvertInfoCollection, so differences below display precision count as
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Every member is static; apart from the HbA1c table, all state lives in the Parameters lists
    /// that callers pass in, which are modified in place.
    /// </summary>
    public class ParamCalService
    {
        /// <summary>
        /// Fixed unit that ReplenishUnit gives to NrbcPercent; unlike the other microscope
        /// percents, its value is not divided by a conversion power.
        /// </summary>
        private const string NrbcPercentUnit = "/100WBC";

        /// <summary>
        /// Built once at type initialisation. CalculateA1cParameter searches it by source name,
        /// target name and both unit strings, so a parameter whose unit text differs from these
        /// exact strings gets no conversion.
        /// </summary>
        private static List<ParameterLinearConvertSpecification> a1cParamCalMap = CreateA1cParamCalMap();

        /// <summary>
        /// Each entry is one directed linear rule, target = PowerFactor × source + Compensate. All
        /// six ordered pairs among the three HbA1c names are present, each with its own
        /// coefficients.
        /// </summary>
        private static List<ParameterLinearConvertSpecification> CreateA1cParamCalMap()
        {
            List<ParameterLinearConvertSpecification> converter = new List<ParameterLinearConvertSpecification>();

            string ifcc = "mmol/mol";
            string ngsp = "%(NGSP)";
            string monoS = "%(Mono-S)";

            ParameterLinearConvertSpecification ifcc2Ngsp = new ParameterLinearConvertSpecification("Hba1cIfcc", "Hba1cNgsp", 0.09148, 2.152, ifcc, ngsp);
            converter.Add(ifcc2Ngsp);
            ParameterLinearConvertSpecification ifcc2MonoS = new ParameterLinearConvertSpecification("Hba1cIfcc", "Hba1cMonos", 0.0989, 0.884, ifcc, monoS);
            converter.Add(ifcc2MonoS);
            ParameterLinearConvertSpecification monoS2Ifcc = new ParameterLinearConvertSpecification("Hba1cMonos", "Hba1cIfcc", 10.11, -8.94, monoS, ifcc);
            converter.Add(monoS2Ifcc);
            ParameterLinearConvertSpecification monoS2Ngsp = new ParameterLinearConvertSpecification("Hba1cMonos", "Hba1cNgsp", 0.9248628, 1.3341688, monoS, ngsp);
            converter.Add(monoS2Ngsp);
            ParameterLinearConvertSpecification ngsp2Ifcc = new ParameterLinearConvertSpecification("Hba1cNgsp", "Hba1cIfcc", 10.93, -23.5, ngsp, ifcc);
            converter.Add(ngsp2Ifcc);
            ParameterLinearConvertSpecification ngsp2MonoS = new ParameterLinearConvertSpecification("Hba1cNgsp", "Hba1cMonos", 1.080977, -1.44015, ngsp, monoS);
            converter.Add(ngsp2MonoS);

            return converter;
        }

        /// <summary>
        /// PercentUnit is the fallback unit in ReplenishUnit; GreaterStr is the text that makes a
        /// non-numeric HSCrp result alarm High.
        /// </summary>
        private const string PercentUnit = "%";
        private const string GreaterStr = ">";

        /// <summary>
        /// 重计算结果数据
        /// </summary>
        public static Parameters ReCalcParams(Parameters srcParameters, Parameters parameters)
        {
            // Nothing is recalculated unless WBC is present with a numeric result. An empty or
            // invalid sentinel value returns the list unchanged.
            ParamObject wbc = parameters.FirstOrDefault(p => p.Name == "Wbc");
            if (wbc != null && wbc.Result is double && (double)wbc.Result != ParamConstValues.Instance.EmptyParamValue && (double)wbc.Result != ParamConstValues.Instance.InvalidParamValue)
            {
                //重新计算WBC
                ReCalcWbc(srcParameters, parameters, wbc);

                //重算WBC系列数据
                Parameters srcParams = srcParameters;
                // Evaluated after ReCalcWbc, so if that call changed WBC, the new value differs
                // from the source and every count below is rebuilt from it.
                bool isEditWbc = ParamCalService.IsEditResult(srcParams.FirstOrDefault(p => p.Name == "Wbc"), wbc);
                ReCalcWbcSeriesParam(wbc, parameters, isEditWbc, srcParams);

                // NRBC and IMG counts follow the same rule as the five differential counts:
                // rebuilt when WBC changed or when their own percent differs from the source.
                if (isEditWbc || IsEditResult(srcParams.FirstOrDefault(p => p.Name == "NrbcPercent"), parameters.FirstOrDefault(p => p.Name == "NrbcPercent")))
                {
                    //重新计算NRBC数量
                    ReCalcParam(wbc, parameters, "NrbcPercent", "NrbcCount");
                }

                if (isEditWbc || IsEditResult(srcParams.FirstOrDefault(p => p.Name == "ImgPercent"), parameters.FirstOrDefault(p => p.Name == "ImgPercent")))
                {
                    //重新计算IMG数量
                    ReCalcParam(wbc, parameters, "ImgPercent", "ImgCount");
                }
            }

            // This is the instance that was passed in, modified in place.
            return parameters;
        }

        /// <summary>
        /// 显微镜结果矫正
        /// </summary>
        public static void MicroCorrectParams(Parameters srcParameters, Parameters testParams, Parameters microParams, MicroCorrectSeries series)
        {
            // Removes, before anything is merged, every test parameter whose name is in
            // ParaNameWordsProvider.AbnormalParams.
            RemoveAbnormalParams(testParams);

            // Each MicroCorrectSeries value selects one group; several can be set together, and
            // each test checks only its own bits.
            bool correctWbcSeries = (MicroCorrectSeries.Diff & series) == MicroCorrectSeries.Diff;
            bool correctImgSeries = (MicroCorrectSeries.Img & series) == MicroCorrectSeries.Img;
            bool correctNrbcSeries = (MicroCorrectSeries.Nrbc & series) == MicroCorrectSeries.Nrbc;
            bool correctOtherParams = (MicroCorrectSeries.Abnormal & series) == MicroCorrectSeries.Abnormal;

            // normalList collects microscope values renamed to the instrument's percent parameters
            // and summed; abnormalList keeps values under their own names. Afterwards missing
            // percents are filled in, units are set, both lists are merged into testParams and
            // ReCalcParams runs on the merged list.
            Parameters normalList = new Parameters();

            Parameters abnormalList = new Parameters();

            foreach (ParamObject param in microParams)
            {
                // Entries named Other or without a name are ignored whatever the series.
                if(param.Name == null || param.Name == "Other") continue;

                switch (param.Name)
                {
                    // Segmented and band neutrophils both add into NeuPercent, so 50 NeuSN plus 8
                    // NeuBN give NeuPercent 58. With Abnormal set, each is also kept under its own
                    // name.
                    case "NeuSN":
                    case "NeuBN":
                        if (correctWbcSeries)
                        {
                            MicroCorrectParam(normalList, param, "NeuPercent");
                        }
                        if (correctOtherParams)
                        {
                            MicroCorrectParam(abnormalList, param);
                        }
                        break;
                    case "Neu":
                        if (correctWbcSeries)
                        {
                            MicroCorrectParam(normalList, param, "NeuPercent");
                        }
                        break;
                    case "Lym":
                        if (correctWbcSeries)
                        {
                            MicroCorrectParam(normalList, param, "LymPercent");
                        }
                        break;
                    case "Mon":
                        if (correctWbcSeries)
                        {
                            MicroCorrectParam(normalList, param, "MonPercent");
                        }
                        break;
                    case "Eos":
                        if (correctWbcSeries)
                        {
                            MicroCorrectParam(normalList, param, "EosPercent");
                        }
                        break;
                    case "Bas":
                        if (correctWbcSeries)
                        {
                            MicroCorrectParam(normalList, param, "BasPercent");
                        }
                        break;
                    // All five granulocyte precursor classes are summed into ImgPercent and, with
                    // Abnormal set, also kept individually.
                    case "ProGran":
                    case "NeuMyeGran":
                    case "NeuMetGran":
                    case "EosProGran":
                    case "BasProGran":
                        if (correctImgSeries)
                        {
                            MicroCorrectParam(normalList, param, "ImgPercent");
                        }
                        if (correctOtherParams)
                        {
                            MicroCorrectParam(abnormalList, param);
                        }
                        break;
                    case "NRbc":
                        if (correctNrbcSeries)
                        {
                            MicroCorrectParam(normalList, param, "NrbcPercent");
                        }
                        break;
                    // Any other cell class is kept only when Abnormal correction is requested;
                    // otherwise it is discarded.
                    default:
                        if (correctOtherParams)
                        {
                            MicroCorrectParam(abnormalList, param);
                        }
                        break;
                }
            }

            //补齐分类项结果
            ReplenishParams(normalList, series);

            //补齐单位
            ReplenishUnit(testParams, normalList, abnormalList);

            //合并结果
            MergeParams(testParams, normalList, abnormalList);

            //重算
            testParams = ReCalcParams(srcParameters, testParams);
        }

        /// <summary>
        /// 计算WBC白系列百分比参数
        /// </summary>
        public static EditedParamResult CalcWbcSeriesPercent(List<ITest> queryTests, Parameters src, Parameters parameters)
        {
            // The result keeps its initial status unless at least one differential percent differs
            // from the source.
            var result = new EditedParamResult();
            bool is6DCategory = IsWbc6DCategory(queryTests);
            // Five percents, plus ImgPercent when the blood routine test carries the 6D analyse
            // flag.
            List<string> paramNames = GetDiffParameters(is6DCategory);
            foreach (var paramName in paramNames)
            {
                ParamObject srcParam = src.FirstOrDefault(item => item.Name == paramName);
                ParamObject newParam = parameters.FirstOrDefault(item => item.Name == paramName);
                if (ParamCalService.IsEditResult(srcParam, newParam))
                {
                    result.EditWbcsResult = EditWbcSeriesResult.EditWbcsPercentAndSumNoEqualHundred;
                    break;
                }
            }

            // Sums the percents converted back to plain percent. A single missing or non-numeric
            // percent returns at once with the edited status and no sum recorded.
            if (result.EditWbcsResult == EditWbcSeriesResult.EditWbcsPercentAndSumNoEqualHundred)
            {
                double percentSum = 0;
                foreach (var paramName in paramNames)
                {
                    ParamObject newParam = parameters.FirstOrDefault(item => item.Name == paramName);
                    if (newParam != null && newParam.Result is double)
                    {
                        percentSum += ConvertPercent(newParam);
                    }
                    else
                    {
                        return result;
                    }
                }

                result.WbcsPercentSum = percentSum;

                // Example: 60 + 30 + 6 + 3 + 1 = 100 clears the status as if nothing were edited.
                // A sum of 99 keeps the edited status, with WbcsPercentSum reporting 99.
                if (FloatCompare.Equals(percentSum, 100.0, 0.01))
                {
                    result.EditWbcsResult = EditWbcSeriesResult.NoEditWbcsPercent;
                }
            }
            return result;
        }

        public static bool IsWbc6DCategory(List<ITest> queryTests)
        {
            // Only the first blood routine test is inspected. A null list, no such test or no
            // analyse info all mean not 6-diff.
            if (queryTests == null)
            {
                return false;
            }

            ITest queryTest = queryTests.FirstOrDefault(t => t.Type == TestType.BloodRoutine);
            if (queryTest == null)
            {
                return false;
            }

            //split analyse flags
            AnalyseInfoBase analyseInfo = queryTest.AnalyseInfo;
            return analyseInfo != null && AnalyzeFlagsConsts.HasAnalyseFlag(analyseInfo.AnalyseFlags, "6D");
        }

        public static List<string> GetDiffParameters(bool is6Diff)
        {
            // A new list is built on each call, so the ImgPercent addition never leaks into a
            // later 5-diff call.
            List<string> paramNames = new List<string>
                {
                    "MonPercent",
                    "BasPercent",
                    "LymPercent",
                    "NeuPercent",
                    "EosPercent",
                };

            if (is6Diff)
            {
                paramNames.Add("ImgPercent");
            }

            return paramNames;
        }

        /// <summary>
        /// 根据不同情况进行校正参数，并补齐参数
        /// </summary>
        /// <param name="parameters">需要补齐的参数集合</param>
        /// <param name="series">校正系列</param>
        private static void ReplenishParams(Parameters parameters, MicroCorrectSeries series)
        {
            // Only series bits that are set contribute names, so Img alone touches only
            // ImgPercent.
            List<string> paramNames = new List<string>();

            if ((MicroCorrectSeries.Diff & series) == MicroCorrectSeries.Diff)
            {
                //补充 WBC分群结果
                paramNames.Add("NeuPercent");
                paramNames.Add("LymPercent");
                paramNames.Add("MonPercent");
                paramNames.Add("EosPercent");
                paramNames.Add("BasPercent");
            }

            if ((MicroCorrectSeries.Img & series) == MicroCorrectSeries.Img)
            {
                //补充 IMG分群结果
                paramNames.Add("ImgPercent");
            }

            if ((MicroCorrectSeries.Nrbc & series) == MicroCorrectSeries.Nrbc)
            {
                //补充 NRBC分群结果
                paramNames.Add("NrbcPercent");
            }

            foreach (string item in paramNames)
            {
                // A percent with no microscope cells is created with result 0.0, so in MergeParams
                // it can still overwrite a differing instrument value.
                ParamObject para = parameters.FirstOrDefault(p => p.Name == item);
                if (para == null)
                {
                    para = new ParamObject()
                    {
                        Name = item,
                        Result = 0.0,
                        High = ParamConstValues.Instance.EmptyParamValue,
                        Low = ParamConstValues.Instance.EmptyParamValue,
                        Flag = ParamFlag.Dubitable,
                        Status = ParamObjectStatus.ReView
                    };
                    parameters.Add(para);
                }
                // Every listed entry, new or already present, keeps only the flags NeedKeepFlag
                // returns and gains MicroCheckCorrectModify; other flags, such as the Dubitable
                // set at creation, are masked off unless they share bits with NeedKeepFlag.
                para.Flag = (para.Flag & NeedKeepFlag()) | ParamFlag.MicroCheckCorrectModify;
            }
        }
        /// <summary>
        /// 计算医学参考范围和报警信息
        /// </summary>
        public static HighLowAlaram CalParamRefHighLowFlag(ParamObject para)
        {
            // Same alarm rule as CalParamHighLowFlag(ParamObject), applied to RefResult instead of
            // Result.
            return CalParamHighLowFlag(para.Name, para.RefResult, para.Unit, para.Low, para.High);
        }

        /// <summary>
        /// 计算结果报警信息
        /// </summary>
        public static HighLowAlaram CalParamHighLowFlag(ParamObject para)
        {
            return CalParamHighLowFlag(para.Name, para.Result, para.Unit, para.Low, para.High);
        }

        public static HighLowAlaram CalParamHighLowFlag(CustomParamObject para)
        {
            // Custom parameters carry their own precision and limits, so no unit table lookup
            // happens.
            return CalParamHighLowFlag(para.Result, para.Precision, para.LowLimit, para.HighLimit);
        }

        /// <summary>
        /// 计算结果报警信息
        /// </summary>
        private static HighLowAlaram CalParamHighLowFlag(string name, object result, string unit, double low, double high)
        {
            if (result is double)
            {
                // Numeric results use the display digit for this name and unit; a digit of -1 (no
                // table entry) means the comparison runs without rounding.
                int digit = GetParamDigit(name, unit);

                return CalParamHighLowFlag(result, digit, low, high);
            }
            else if (result != null && name == "HSCrp" && result.ToString().Contains(GreaterStr))
            {
                // Only HSCrp text containing ">" alarms. Any other non-numeric result, including
                // null, gives None.
                return HighLowAlaram.High;
            }

            return HighLowAlaram.None;
        }

        /// <summary>
        /// 按精度计算结果报警信息
        /// </summary>
        private static HighLowAlaram CalParamHighLowFlag(object result, int digit, double low, double high)
        {
            if (result is double)
            {
                // Value and both limits are rounded to the displayed digit before comparing, so a
                // value that displays equal to a limit is not flagged.
                double value = Round((double)result, digit);
                double lowValue = Round(low, digit);
                double highValue = Round(high, digit);
                double precision = GetPrecision(digit);

                // Example with digit 1: precision is 0.01, so value 3.4 against low 3.5 gives -0.1
                // < -0.01, which is Low, while a value equal to low gives 0 and no alarm. A limit
                // equal to EmptyParamValue disables that side.
                bool isLow = lowValue != ParamConstValues.Instance.EmptyParamValue && value - lowValue < -precision;
                bool isHigh = highValue != ParamConstValues.Instance.EmptyParamValue && value - highValue > precision;

                // Low is tested first, so if both conditions held, Low would be returned.
                if (isLow)
                {
                    return HighLowAlaram.Low;
                }
                if (isHigh)
                {
                    return HighLowAlaram.High;
                }
            }

            return HighLowAlaram.None;
        }

        public static ParamFlag NeedKeepFlag()
        {
            // Flags that survive when a recalculated or microscope-corrected parameter has its
            // flags reset; callers mask every other flag off.
            return ParamFlag.MicroCheckCorrectAdd | ParamFlag.Modify | ParamFlag.MergeAdd | ParamFlag.Corrected;
        }

        /// <summary>
        /// 计算HbA1c不同单位之间的换算结果
        /// </summary>
        public static double CalculateA1cParameter(ParamObject srcParamObj, ParamObject targetParamObj)
        {
            double targetValue;
            // When no conversion applies, the target's current result is returned, or 0.0 if it
            // does not parse. Result text is parsed with the current culture.
            if (!double.TryParse(targetParamObj.Result.ToString(), out targetValue))
            {
                targetValue = 0.0;
            }

            double srcValue;
            // An unparseable source leaves the target value unchanged.
            if (!double.TryParse(srcParamObj.Result.ToString(), out srcValue))
            {
                return targetValue;
            }

            List<string> a1cParams = new List<string> { "Hba1cNgsp", "Hba1cIfcc", "Hba1cMonos" };
            // Only conversions between two different HbA1c names are attempted; same-name or other
            // names fall through to the target's value.
            if (a1cParams.Contains(srcParamObj.Name) && a1cParams.Contains(targetParamObj.Name) && srcParamObj.Name != targetParamObj.Name)
            {
                ParameterLinearConvertSpecification spec = a1cParamCalMap.Find(s => s.SourceParameter == srcParamObj.Name
                    && s.TargetParameter == targetParamObj.Name
                    && s.SourceUnit == srcParamObj.Unit
                    && s.TargetUnit == targetParamObj.Unit);
                if (spec != null)
                {
                    // Linear conversion. For example, PowerFactor 2 and Compensate 1 turn a source
                    // of 5 into 11.
                    return spec.PowerFactor * srcValue + spec.Compensate;
                }
                return targetValue;
            }

            return targetValue;
        }

        internal static object RoundVaule(object value, string paramName, string unit)
        {
            // Values rejected by IsParamResultValidComputeValue pass through untouched; accepted
            // values are rounded to the display digit of the name and unit.
            if (!ParamConstValues.Instance.IsParamResultValidComputeValue(value))
            {
                return value;
            }

            double result = (double)value;
            int digit = GetParamDigit(paramName, unit);
            return Round(result, digit);
        }

        private static int GetParamDigit(string name, string unit)
        {
            // Display digits are looked up by the exact name and unit pair.
            UnitConvertInfo info = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(i => i.ParamName == name && i.Unit == unit);
            if (info == null)
            {
                // -1 marks an unknown digit: Round then returns the value unchanged, and
                // GetPrecision returns double.Epsilon.
                return -1;
            }
            return info.Digit;
        }

        private static double Round(double val, int precision)
        {
            if (precision < 0)
            {
                return val;
            }

            // The empty sentinel is never rounded, so later comparisons against EmptyParamValue
            // still match exactly.
            if (val == ParamConstValues.Instance.EmptyParamValue)
            {
                return val;
            }

            // The format string is built invariantly (e.g. "F2"), while formatting and parsing
            // both use the current culture, so the decimal separator matches on the way back.
            string format = string.Format(CultureInfo.InvariantCulture, "F{0}", precision);
            string sval = val.ToString(format, CultureInfo.CurrentCulture);
            double result = val;
            // Example: 3.14159 with precision 2 formats to "3.14" and parses back to 3.14. A
            // failed parse is logged and the unrounded value returned.
            if (!double.TryParse(sval, NumberStyles.Any, CultureInfo.CurrentCulture, out result))
            {
                GenericLogger<TraceLogger>.RecordInfo("ParamCalService.Round:parse sval fail, val is {0}, precision is {1}.", val, precision);
                return val;
            }

            return result;
        }

        private static double GetPrecision(int digit)
        {
            if (digit < 0)
            {
                // With no known digit, the tolerance is the smallest positive double, so any
                // difference at all counts.
                return double.Epsilon;
            }
            // Tolerance is one decimal place below the displayed digit: digit 2 gives 0.001, digit
            // 0 gives 0.1.
            return 1.0 / Math.Pow(10.0, digit + 1);
        }

        /// <summary>
        /// 重新补齐部分折算单位的显示
        /// </summary>
        /// <param name="testParams">注：testParams是原始结果列表</param>
        /// <param name="normalList"></param>
        /// <param name="abnormalList"></param>
        private static void ReplenishUnit(Parameters testParams, Parameters normalList, Parameters abnormalList)
        {
            UnitConvertInfo unitConvInfo = null;
            // Microscope percents take the unit of the instrument's NeuPercent, read here before
            // MergeParams replaces anything.
            var neuObj = testParams.FirstOrDefault(p => p.Name == "NeuPercent");
            if (neuObj != null)
            {
                unitConvInfo = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(p => p.ParamName == neuObj.Name && p.Unit == neuObj.Unit);
            }
            if (unitConvInfo == null)  //batch等情况，没有原始结果NeuPercent参数
            {
                // Fallback when there is no NeuPercent or no table entry for its unit: the unit
                // becomes "%", and the divisions below use the Power this constructor sets.
                unitConvInfo = new UnitConvertInfo(string.Empty,  PercentUnit, 1, 1.0, "", 0, 0, "");
            }

            foreach (ParamObject item in normalList)
            {
                // NrbcPercent is counted per 100 WBC and keeps its raw microscope value.
                if (item.Name == "NrbcPercent")
                {
                    item.Unit = NrbcPercentUnit;
                }
                else
                {
                    item.Unit = unitConvInfo.Unit;
                    if (item.Result is double)
                    {
                        // Dividing by Power is the inverse of ConvertPercent. With Power 100, a
                        // microscope count of 60 becomes 0.6, which ConvertPercent later turns
                        // back into 60.
                        item.Result =  (double)item.Result / unitConvInfo.Power;
                    }
                }
            }

            foreach (ParamObject item in abnormalList)
            {
                // Abnormal entries get the same unit and scaling as the differential percents.
                item.Unit = unitConvInfo.Unit;
                if (item.Result is double)
                {
                    item.Result =  (double)item.Result / unitConvInfo.Power;
                }
            }
        }

        /// <summary>
        /// 合并完整的参数列表，并重算
        /// </summary>
        /// <param name="parameters">完整的参数列表</param>
        /// <param name="normalList">经过显微镜矫正后，可对正常值的计算参数列表</param>
        /// <param name="abnormalList">无法校正的参数列表</param>
        private static void MergeParams(Parameters parameters, Parameters normalList, Parameters abnormalList)
        {
            //正常列表中的参数，检查是否已经存在
            foreach (ParamObject item in normalList)
            {
                // A normal entry not yet in the results is added as is, with the flags
                // ReplenishParams gave it.
                ParamObject existItem = parameters.FirstOrDefault(p => p.Name == item.Name);
                if (existItem == null)
                {
                    parameters.Add(item);
                }
                else
                {
                    // ReView is set first and remains set only when the value below turns out
                    // unchanged.
                    existItem.Status |= ParamObjectStatus.ReView;

                    if (existItem.Result is double)
                    {
                        //半自动链接，定值点结果没有写；按照需求，不允许修改；但显微镜检会有平该参数；这里保护，规避因精度导致的参数不一致
                        UnitConvertInfo info = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(p => p.ParamName == item.Name && p.Unit == item.Unit);
                        // Values that format the same at display precision count as equal, so the
                        // existing result and its flags are kept.
                        if (ParamObject.FormatParamValue(info, item.Result) == ParamObject.FormatParamValue(info, existItem.Result))
                        {
                            continue;
                        }
                    }

                    existItem.Result = item.Result;
                    // A changed value keeps only NeedKeepFlag bits and is marked
                    // microscope-corrected and modified, and ReView is then cleared.
                    existItem.Flag = (existItem.Flag & NeedKeepFlag()) | ParamFlag.MicroCheckCorrectModify | ParamFlag.Modified;
                    existItem.Status &= ~ParamObjectStatus.ReView;
                }
            }

            //不正常列表中的参数
            foreach (ParamObject item in abnormalList)
            {
                // Abnormal entries are appended without checking for an existing parameter of the
                // same name.
                parameters.Add(item);
            }
        }

        /// <summary>
        /// 删除需要人工判图的参数
        /// </summary>
        private static void RemoveAbnormalParams(Parameters testParams)
        {
            ParaNameWordsProvider provider;
            if (testParams.Count > 0)
            {
                provider = ParaNameWordsProvider.Instance;

                // Walks backwards so that removing an element does not shift the next unvisited
                // one past the loop index.
                for (int i = testParams.Count - 1; i >= 0; i--)
                {
                    ParamObject param = testParams[i];
                    if (provider.AbnormalParams.Contains(param.Name))
                    {
                        testParams.Remove(param);
                    }
                }
            }
        }

        /// <summary>
        /// 根据百分比参数，重算比例
        /// </summary>
        /// <param name="obj">WBC项目</param>
        /// <param name="parameters">重算项目保存的集合</param>
        /// <param name="percentName">参数的百分比名字</param>
        /// <param name="countName">需要重新计算的参数</param>
        private static void ReCalcParam(ParamObject obj, Parameters parameters, string percentName, string countName)
        {
            // Nothing happens unless both WBC and the percent are numeric.
            if (obj.Result is double)
            {
                double wbc = (double)obj.Result;
                ParamObject param = parameters.FirstOrDefault(p => p.Name == percentName);
                if (param != null && param.Result is double)
                {
                    double percent = ConvertPercent(param);
                    // Example: WBC 8.0 and NeuPercent 60 (Power 1 or no table entry) give NeuCount
                    // 60 / 100 × 8.0 = 4.8.
                    double count = percent / 100.0 * wbc;

                    //新算白系列参数
                    ParamObject objCount = parameters.FirstOrDefault(p => p.Name == countName);
                    if (objCount != null)
                    {
                        if (objCount.Result is double)
                        {
                            UnitConvertInfo info = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(p => p.ParamName == objCount.Name && p.Unit == objCount.Unit);
                            // An existing count that already displays the new value is left alone,
                            // flags included.
                            if (ParamObject.FormatParamValue(info, objCount.Result) == ParamObject.FormatParamValue(info, count))
                            {
                                return;
                            }
                        }

                        // Otherwise the count is overwritten, keeps only NeedKeepFlag bits plus
                        // Modified, and loses ReView.
                        objCount.Flag = (objCount.Flag & NeedKeepFlag()) | ParamFlag.Modified;
                        objCount.Result = count;
                        objCount.Status &= ~ParamObjectStatus.ReView;
                    }
                    else
                    {
                        //根据WBC判图标志， wbc合入正常区，白系列结果加入正常区
                        // 根据WBC判图标志， wbc合入异常区，白系列结果加入异常区
                        objCount = new ParamObject()
                        {
                            Name = countName,
                            Result = count,
                            Unit = obj.Unit,
                            High = ParamConstValues.Instance.EmptyParamValue,
                            Low = ParamConstValues.Instance.EmptyParamValue
                        };

                        // A missing count is created in WBC's unit. If the percent parameter is
                        // Dubitable, the count is Dubitable with status 0; otherwise it gets
                        // ReView status.
                        bool isAbnorWbc = (param.Flag & ParamFlag.Dubitable) == ParamFlag.Dubitable;

                        objCount.Flag = isAbnorWbc ? ParamFlag.Dubitable | ParamFlag.Modified : ParamFlag.Modified;
                        objCount.Status = isAbnorWbc ? 0 : ParamObjectStatus.ReView;

                        parameters.Add(objCount);
                    }
                }
            }

        }
        /// <summary>
        /// Applies to the five differential counts the same rule as ReCalcParams: each is rebuilt
        /// when WBC changed or when its own percent differs from the source.
        /// </summary>
        private static void ReCalcWbcSeriesParam(ParamObject obj, Parameters parameters,  bool isEditWbc, Parameters srcParams)
        {
            if (isEditWbc || IsEditResult(srcParams.FirstOrDefault(p => p.Name == "MonPercent"), parameters.FirstOrDefault(p => p.Name == "MonPercent")))
            {
                //重新计算单核细胞的数量
                ReCalcParam(obj, parameters, "MonPercent", "MonCount");
            }

            if (isEditWbc || IsEditResult(srcParams.FirstOrDefault(p => p.Name == "BasPercent"), parameters.FirstOrDefault(p => p.Name == "BasPercent")))
            {
                //重新计算嗜碱性粒细胞的数量
                ReCalcParam(obj, parameters, "BasPercent", "BasCount");
            }

            if (isEditWbc || IsEditResult(srcParams.FirstOrDefault(p => p.Name == "LymPercent"), parameters.FirstOrDefault(p => p.Name == "LymPercent")))
            {
                //重新计算淋巴细胞的数量
                ReCalcParam(obj, parameters, "LymPercent", "LymCount");
            }

            if (isEditWbc || IsEditResult(srcParams.FirstOrDefault(p => p.Name == "NeuPercent"), parameters.FirstOrDefault(p => p.Name == "NeuPercent")))
            {
                //重新计算中性粒细胞数量
                ReCalcParam(obj, parameters, "NeuPercent", "NeuCount");
            }

            if (isEditWbc || IsEditResult(srcParams.FirstOrDefault(p => p.Name == "EosPercent"), parameters.FirstOrDefault(p => p.Name == "EosPercent")))
            {
                //重新计算嗜酸性粒细胞数量
                ReCalcParam(obj, parameters, "EosPercent", "EosCount");
            }
        }
        #region Lis重算Wbc并更新其NRBC与IMG

        /// <summary>
        /// 重算Wbc
        /// </summary>
        private static void ReCalcWbc(Parameters srcParameters, Parameters parameters, ParamObject wbcObject)
        {
            // Runs only when the NRBC percent was edited and WBC was not.
            if (NeedReCalcWbc(srcParameters, parameters))
            {
                // First the source NRBC percent is added back onto WBC, then the edited percent is
                // taken out. Example: WBC 10, source NRBC 5 and edited NRBC 10 give 10 × 1.05 =
                // 10.5, then 10.5 − 10/110 × 10.5 ≈ 9.545.
                double falseWbc = CalcWbcFalse(srcParameters, wbcObject);

                double trueWbc = CalcWbcTrue(parameters, falseWbc);

                UnitConvertInfo info = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(p => p.ParamName == wbcObject.Name && p.Unit == wbcObject.Unit);
                // WBC is written only when the new value displays differently; it is then marked
                // Modified and loses ReView.
                if (ParamObject.FormatParamValue(info, wbcObject.Result) != ParamObject.FormatParamValue(info, trueWbc))
                {
                    wbcObject.Result = trueWbc;
                    wbcObject.Flag = (wbcObject.Flag & ParamCalService.NeedKeepFlag()) | ParamFlag.Modified;
                    wbcObject.Status &= ~ParamObjectStatus.ReView;
                }
            }
        }
        /// <summary>
        /// 是否需要重算Wbc
        /// </summary>
        private static bool NeedReCalcWbc(Parameters srcParameters, Parameters parameters)
        {
            // Both checks compare display-formatted values, so an edit smaller than display
            // precision does not count as an edit.
            bool isEditWbc = ParamCalService.IsEditResult(srcParameters.FirstOrDefault(p => p.Name == "Wbc"), parameters.FirstOrDefault(p => p.Name == "Wbc"));
            bool isEditNrbc = ParamCalService.IsEditResult(srcParameters.FirstOrDefault(p => p.Name == "NrbcPercent"), parameters.FirstOrDefault(p => p.Name == "NrbcPercent"));
            if (!isEditWbc)
            {
                return isEditNrbc;//wbc没编辑，nrbc编辑了，就应该重算wbc
            }
            return false;//wbc编辑了，就不应该再重算wbc
        }

        /// <summary>
        /// 返回真实的WBC值
        /// </summary>
        private static double CalcWbcTrue(Parameters parameters, double wbc)
        {
            ParamObject percentObj = parameters.FirstOrDefault(p => p.Name == "NrbcPercent");
            if (percentObj != null && percentObj.Result is double)
            {
                double nrbcPercent = ConvertPercent(percentObj);
                // Removes the NRBC share from the total: result = wbc × 100 / (100 + nrbc).
                wbc -= ((nrbcPercent / (nrbcPercent + 100.0)) * wbc);
            }
            return wbc;
        }
        /// <summary>
        /// 返回校正后的WBC值
        /// </summary>
        private static double CalcWbcFalse(Parameters parameters, ParamObject wbcObject)
        {
            // Called from ReCalcWbc with the source list, so the NRBC percent used here is the
            // value before editing.
            double wbc = (double)wbcObject.Result;
            ParamObject percentObj = parameters.FirstOrDefault(p => p.Name == "NrbcPercent");
            if (percentObj != null && percentObj.Result is double)
            {
                double nrbcPercent = ConvertPercent(percentObj);
                // Adds NRBC back onto WBC: result = wbc × (1 + nrbc / 100). Without a numeric NRBC
                // percent, WBC is returned unchanged.
                wbc += nrbcPercent / 100.0 * wbc;
            }
            return wbc;
        }

        private static double ConvertPercent(ParamObject param)
        {
            // Converts a stored percent into plain percent by multiplying by the table Power;
            // without a matching name/unit entry, the stored value is used as is. The cast needs a
            // double result, which every caller checks first.
            double value = (double)param.Result;

            UnitConvertInfo info = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(p => p.ParamName == param.Name && p.Unit == param.Unit);
            if (info != null)
            {
                value *= info.Power;
            }

            return value;
        }
        #endregion



        #region 通用方法
        /// <summary>
        /// 判断结果是否被修改
        /// </summary>
        private static bool IsEditResult(ParamObject scr, ParamObject des)
        {
            // Both absent counts as unchanged; exactly one absent counts as edited.
            bool isEdit = false;
            if (scr == null && des == null)
            {
                return isEdit;
            }
            if (scr == null || des == null)
            {
                return true;
            }
            if (scr.Result is double && des.Result is double)
            {
                double srcResult = (double)scr.Result;
                double desResult = (double)des.Result;

                // Both values are formatted with the source's name/unit entry, so differences that
                // vanish at display precision are not edits.
                UnitConvertInfo info = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(p => p.ParamName == scr.Name && p.Unit == scr.Unit);
                if (ParamObject.FormatParamValue(info, srcResult) != ParamObject.FormatParamValue(info, desResult))
                {
                    isEdit = true;
                }
            }
            else if (!(scr.Result is double) && !(des.Result is double))
            {
                // Text results are compared by their string form; a numeric result against a
                // non-numeric one always counts as an edit.
                if (scr.Result.ToString() != des.Result.ToString())
                {
                    isEdit = true;
                }
            }
            else
            {
                isEdit = true;
            }

            return isEdit;
        }
        #endregion


        #region 私有方法
        /// <summary>
        /// 把显微镜结果添加到normalList中
        /// </summary>
        /// <param name="parameters">正常列表中的参数（需要重新计算的参数）</param>
        /// <param name="microParam">显微镜结果</param>
        /// <param name="name">需要转换的名字</param>
        private static void MicroCorrectParam(Parameters parameters, ParamObject microParam, string name = null)
        {
            // Without a target name, the microscope name is used, which is how abnormalList
            // entries keep their own names.
            if(string.IsNullOrEmpty(name))
            {
                name = microParam.Name;
            }

            ParamObject param = parameters.FirstOrDefault(p => p.Name == name);

            // The first contribution creates a Dubitable entry with ReView status holding the
            // microscope value. Later ones with the same target name are summed into it, which
            // requires both results to be doubles.
            if (param == null)
            {
                param = new ParamObject()
                {
                    Name = name,
                    Result = microParam.Result,
                    High = ParamConstValues.Instance.EmptyParamValue,
                    Low = ParamConstValues.Instance.EmptyParamValue,
                    Flag = ParamFlag.Dubitable,
                    Status = ParamObjectStatus.ReView
                };
                parameters.Add(param);
            }
            else
            {
                param.Result = ((double)param.Result) + ((double)microParam.Result);
            }
        }
        #endregion
    }
}
