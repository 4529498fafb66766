/*
 * Converts parameter values between units and rounds them to configured decimal places.
 * UnitContext is a single eagerly created instance that holds a per-suit table of parameter units
 * and fetches the current name-to-unit map from ParamService on every read. UnitConvertor finds
 * UnitConvertInfo entries by parameter name and unit in UnitConvertInfoCollection.Instance.Infos
 * and scales a value by the source Power divided by the target Power. When an entry is missing,
 * the value passes through unchanged or falls back to a given default. Higher-level methods apply
 * this to ParamObject fields, Parameters lists, QC objects and ranges, then relabel their Unit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{    
    public class UnitContext
    {
        /// <summary>
        /// Created once when the type initializes; the private constructor means this is the only
        /// instance.
        /// </summary>
        private static UnitContext intance = new UnitContext();

        private Dictionary<UnitSuitType, Dictionary<string, string>> allParamUnits;

        private Dictionary<string, string> currentParamUnit;

        private UnitContext()
        {

        }

        public static UnitContext Instance
        {
            get { return intance; }
        }

        /// <summary>
        /// This property does not cache: every read calls ParamService again, which is why
        /// UpdateParamsToCurrentUnit reads it once into a local before looping.
        /// </summary>
        public Dictionary<string, string> CurrentParamUnit
        {
            get
            {
                return ParamService.Instance.GetCurrentAllParamsUnit();
            }
        }

        /// <summary>
        /// Unit tables keyed by UnitSuitType; the value stays null until a caller assigns it.
        /// </summary>
        public Dictionary<UnitSuitType, Dictionary<string, string>> AllParamUnits
        {
            get { return allParamUnits; }
            set { allParamUnits = value; }
        }
        
        /// <summary>
        /// Returns null both when there is no dictionary and when the name has no entry, so callers
        /// cannot tell these two cases apart.
        /// </summary>
        public static string GetParamUnit(Dictionary<string, string> unitDict, string paramName)
        {
            if (unitDict == null || !unitDict.ContainsKey(paramName))
            {
                return null;
            }

            return unitDict[paramName];
        }
    }

    public static class UnitConvertor
    {
        /// <summary>
        /// A null unit map means no target is known, so the value comes back unchanged.
        /// </summary>
        public static double UnitConvert(Dictionary<string, string> curParamUnitDic, string paramName, string paramUnit, double srcValue)
        {
            if (curParamUnitDic == null)
            {
                return srcValue;
            }

            // The source entry matches the given unit, and the target entry below matches the unit
            // the map lists for the same parameter.
            UnitConvertInfo srcInfo = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(p => p.ParamName == paramName && p.Unit == paramUnit);

            UnitConvertInfo dstInfo = curParamUnitDic.ContainsKey(paramName)
                ? UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(p => p.ParamName == paramName && p.Unit == curParamUnitDic[paramName])
                : null;
            // If either side has no conversion entry, the value is returned as is and is not
            // rejected.
            if (srcInfo == null || dstInfo == null)
            {
                return srcValue;
            }

            // For example, 5.0 with source Power 10 and target Power 1 gives 5.0 * 10 / 1 = 50.0;
            // identical units give a ratio of 1.
            return srcValue * srcInfo.Power / dstInfo.Power;
        }

        public static double? UnitConvert(Dictionary<string, string> curParamUnitDic, string paramName, string paramUnit, double? srcValue)
        {
            // A missing value stays missing; otherwise the double overload does the work.
            if (!srcValue.HasValue)
            {
                return null;
            }

            double value = (double)srcValue;
            return UnitConvert(curParamUnitDic, paramName, paramUnit, value);
        }

        /// <summary>
        /// The checks run in order: same unit returns the value, even a null one; then a null value
        /// or a null info list gives defaultValue; then non-numeric text comes back unchanged; then
        /// missing entries give defaultValue.
        /// </summary>
        public static object UnitConvert(string paramName, string srcUnit, string dstUnit, object srcValue, object defaultValue = null)
        {
            try
            {
                List<UnitConvertInfo> infos = UnitConvertInfoCollection.Instance.Infos;
                if (srcUnit == dstUnit)
                {
                    return srcValue;
                }
                if (srcValue == null)
                {
                    return defaultValue;
                }
                if (infos == null)
                {
                    return defaultValue;
                }

                double resultValue = 0;
               // Works on the value's text form, so numeric text is also converted and comes back
               // as a boxed double, not as a string.
               bool isNumberValue = double.TryParse(srcValue.ToString(), out resultValue);
               if (!isNumberValue)
               {
                   // Non-numeric results, such as the invalid or linearity marker texts, cannot be
                   // scaled and keep their original object.
                   return srcValue;
               }

                UnitConvertInfo src = infos.FirstOrDefault(u => u.ParamName == paramName && u.Unit == srcUnit);
                UnitConvertInfo dst = infos.FirstOrDefault(u => u.ParamName == paramName && u.Unit == dstUnit);
                if (src == null || dst == null)
                {
                    return defaultValue;
                }

                // The empty marker is never scaled, so it keeps meaning no result after
                // conversion.
                if (resultValue != ParamConstValues.Instance.EmptyParamValue)
                {
                    return resultValue * src.Power / dst.Power;
                }
                else
                {
                    return srcValue;
                }
            }
            catch (Exception ex)
            {
                // Every exception is logged first; critical ones are rethrown and any other gives
                // defaultValue.
                GenericLogger<TraceLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw ex;
                }

                return defaultValue;
            }
        }

        /// <summary>
        /// Rounds the results and limits in place to the Digit of the entry that matches the
        /// parameter's current unit; a parameter whose unit has no entry is left alone.
        /// </summary>
        public static void NormalizeParam(ParamObject parameter)
        {
            List<UnitConvertInfo> uciList = UnitConvertInfoCollection.Instance.Infos;
            if (parameter == null || uciList == null)
            {
                return;
            }

            string paramName = parameter.Name;
            string unit = parameter.Unit;
            UnitConvertInfo uci = uciList.FirstOrDefault(u => u.ParamName == paramName && u.Unit == unit);
            if (uci == null)
            {
                return;
            }

            parameter.Result = NormalizeParameterValue(parameter.Result, uci);
            parameter.OrgResult = NormalizeParameterValue(parameter.OrgResult, uci);
            parameter.RefResult = NormalizeParameterValue(parameter.RefResult, uci);
            var tempLow = NormalizeParameterValue(parameter.Low, uci);
            var tempHigh = NormalizeParameterValue(parameter.High, uci);
            // Low and High are doubles, so they take the rounded value when
            // NormalizeParameterValue returns a double and otherwise keep their current one.
            parameter.Low = (tempLow is double) ? (double)tempLow : parameter.Low;
            parameter.High = (tempHigh is double) ? (double)tempHigh : parameter.High;
        }

        public static bool ConvertParamToCurrentUnit(ParamObject parameter, 
            Dictionary<string, string> currentParamDic)
        {
            bool ret = false;

            try
            {
                if (currentParamDic == null)
                {
                    return ret;
                }

                // A name with no entry yields a null target unit, which makes
                // ConvertParamToSpecificUnit return false.
                string dstUnit = currentParamDic.ContainsKey(parameter.Name) ? currentParamDic[parameter.Name] : null;
                ret = ConvertParamToSpecificUnit(parameter, dstUnit);
            }
            catch (Exception ex)
            {
                ret = false;
                // Critical exceptions are rethrown; others are logged and the method reports
                // false.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw ex;
                }

                GenericLogger<TraceLogger>.RecordInfo(ex);
            }

            return ret;
        }

        public static bool ConvertParamToSpecificUnit(ParamObject parameter, string dstUnit)
        {
            bool ret = false;
            if (parameter == null)
            {
                return ret;
            }

            string srcUnit = parameter.Unit;
            // Conversion is possible only with a non-empty name and both units known.
            bool isParameterString = !string.IsNullOrEmpty(parameter.Name)
                    && srcUnit != null && dstUnit != null;
            
            if (!isParameterString)
            {
                return ret;
            }
            // Same unit counts as success, and no values are touched.
            if (srcUnit == dstUnit)
            {
                ret = true;
                return ret;
            }
            if (parameter.Result == null)
            {
                ret = false;
                return ret;
            }

            double value = 0;
            string strValue = parameter.Result.ToString();
            bool isNumberValue = double.TryParse(strValue, out value);
            // Goes ahead for numeric text or one of the three marker texts; any other result text
            // leaves the whole parameter unchanged and returns false.
            bool canConvert = CanParamConvert(strValue);
            if (isNumberValue || canConvert)
            {
                // Each field is its own default, so a missing conversion entry leaves it as it
                // was, and all fields use srcUnit, which was captured before Unit changes.
                parameter.OrgResult = UnitConvert(parameter.Name, srcUnit, dstUnit, parameter.OrgResult, parameter.OrgResult);
                parameter.RefResult = UnitConvert(parameter.Name, srcUnit, dstUnit, parameter.RefResult, parameter.RefResult);
                parameter.Result = UnitConvert(parameter.Name, srcUnit, dstUnit, parameter.Result, parameter.Result);
                // The cast holds because UnitConvert, given a double, returns either the scaled
                // double or the boxed default, which is the original double.
                parameter.High = (double) UnitConvert(
                    parameter.Name,
                    srcUnit, 
                    dstUnit, 
                    parameter.High, 
                    parameter.High);
                parameter.Low = (double) UnitConvert(
                    parameter.Name, 
                    srcUnit, 
                    dstUnit, 
                    parameter.Low, 
                    parameter.Low);
                // The unit label is switched whenever this branch runs, including when no
                // conversion pair was found and the values stayed the same.
                parameter.Unit = dstUnit;

                ret = true;
            }

            return ret;        
        }

        /// <summary>
        /// Converts in place only the parameters that have an entry in the current map, and ignores
        /// each success flag.
        /// </summary>
        public static void UpdateParamsToCurrentUnit(Parameters curParameters)
        {
            if (curParameters == null)
            {
                return;
            }

            Dictionary<string, string> currentUnitDict = UnitContext.Instance.CurrentParamUnit;
            if (currentUnitDict == null)
            {
                return;
            }

            foreach (ParamObject p in curParameters)
            {
                if(currentUnitDict.ContainsKey(p.Name))
                {
                    string dstUnit = currentUnitDict[p.Name];
                    ConvertParamToSpecificUnit(p, dstUnit);
                }
            }
        }

        /// <summary>
        /// Works on clones, so the input list is never modified; parameters without a mapping are
        /// copied unchanged.
        /// </summary>
        public static Parameters UpdateParamsToSpecificUnit(Parameters parameters, Dictionary<string, string> paramUnits)
        {
            if (parameters == null || paramUnits == null)
            {
                return new Parameters();
            }
            else
            {
                try
                {
                    Parameters parametersConverted = new Parameters();
                    foreach (ParamObject p in parameters)
                    {
                        ParamObject pToConvert = (ParamObject)p.Clone();
                        if (!paramUnits.ContainsKey(pToConvert.Name))
                        {
                            parametersConverted.Add(pToConvert);
                        }
                        else
                        {
                            string dstUnit = paramUnits[pToConvert.Name];
                            ConvertParamToSpecificUnit(pToConvert, dstUnit);
                            parametersConverted.Add(pToConvert);
                        }
                    }

                    return parametersConverted;
                }
                catch (Exception ex)
                {
                    // On a non-critical failure the exception is logged and an empty list is
                    // returned, with any conversions already made discarded.
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    if (ExceptionHelper.IsCritialException(ex))
                    {
                        throw;
                    }
                    else
                    {
                        return new Parameters();
                    }
                }
            }
        }

        public static void UpdateParamsToSpecificUnit(Parameters curParameters, CurrentParamUnitConfig paramUnitConfig)
        {
            if (curParameters == null || paramUnitConfig == null)
            {
                return;
            }

            // Converts in place; a name for which FindCurrentParameterUnit returns null fails the
            // check in ConvertParamToSpecificUnit and is skipped.
            foreach (ParamObject p in curParameters)
            {
                string currentUnit = paramUnitConfig.FindCurrentParameterUnit(p.Name);
                ConvertParamToSpecificUnit(p, currentUnit);
            }
        }

        public static void ConvertUnit(QCParamVariableRange range, string dstUnit)
        {
            if (null == range || dstUnit == null)
            {
                return;
            }

            // The unit is relabelled only when Mean or SD has a value to convert, so an empty
            // range keeps its old unit.
            if (range.Mean != null ||
                range.SD != null)
            {
                if (range.Mean != null)
                {
                    // Each value is its own default, so a failed lookup leaves it as it was while
                    // the unit still changes.
                    range.Mean = (double)UnitConvert(range.Name, range.Unit, dstUnit, range.Mean.Value, range.Mean.Value);                    
                }

                if (range.SD != null)
                {
                    range.SD = (double)UnitConvert(range.Name, range.Unit, dstUnit, range.SD.Value, range.SD.Value);
                }

                range.Unit = dstUnit;
            }
        }

        public static void ConvertUnit(QCParamRefLimit refLimit, string dstUnit)
        {
            if (null == refLimit || dstUnit == null)
            {
                return;
            }
            // Same rule as for ranges: nothing changes unless RefValue or Limit is present.
            if (refLimit.RefValue != null || refLimit.Limit != null)
            {
                if (refLimit.RefValue != null)
                {
                    refLimit.RefValue = (double)UnitConvert(refLimit.ParamName, refLimit.Unit, dstUnit, refLimit.RefValue.Value, refLimit.RefValue.Value);
                }

                if (refLimit.Limit != null)
                {
                    refLimit.Limit = (double)UnitConvert(refLimit.ParamName, refLimit.Unit, dstUnit, refLimit.Limit.Value, refLimit.Limit.Value);
                }
                refLimit.Unit = dstUnit;
            }
        }

        public static void ConvertUnit(QCPointParamFinalResult finalResult, string dstUnit)
        {
            if (null == finalResult || dstUnit == null)
            {
                return;
            }

            // A double result is scaled and relabelled; UnitConvert may hand back the unscaled
            // double when no entry exists.
            if (finalResult.Result is Double)
            {
                double doubleResult = (double)finalResult.Result;
                finalResult.Result = UnitConvert(finalResult.Name, finalResult.Unit, dstUnit, doubleResult, doubleResult);
                finalResult.Unit = dstUnit;
            }
            else if(finalResult.Result != null && finalResult.Result is String && CanParamConvert((String)finalResult.Result))
            {
                // Marker texts carry no number, so only the label changes; any other text or a
                // null result leaves both value and unit alone.
                finalResult.Unit = dstUnit;
            }
        }

        public static void ConvertUnit(ParamRange range, string dstUnit)
        {
            if (null == range || dstUnit == null)
            {
                return;
            }

            // The unit changes only when at least one bound has a value.
            if (range.HighValue != null ||
                range.LowValue != null)
            {
                if (range.HighValue != null)
                {
                    range.HighValue = (double)UnitConvert(range.ParamName, range.Unit, dstUnit, range.HighValue.Value, range.HighValue.Value);
                }

                if (range.LowValue != null)
                {
                    range.LowValue = (double)UnitConvert(range.ParamName, range.Unit, dstUnit, range.LowValue.Value, range.LowValue.Value);
                }
                range.Unit = dstUnit;
            }
        }

        /// <summary>
        /// Rounds by formatting and parsing back; for example 3.14159 with Digit 2 becomes "3.14"
        /// and then 3.14, with the invariant culture on both sides so '.' is always the separator.
        /// </summary>
        internal static object NormalizeParameterValue(object value, UnitConvertInfo uci)
        {
            if (value == null || uci == null)
            {
                return value;
            }

            // Non-double values, including marker texts, pass through unrounded.
            if (!(value is double))
            {
                return value;
            }

            double doubleValue = (double)value;

            // 空值，不转换
            if (doubleValue == ParamConstValues.Instance.EmptyParamValue)
            {
                return value;
            }

            // 格式化小数点
            string fDigit = string.Format(CultureInfo.InvariantCulture, "F{0}", uci.Digit);
            string exactStr = doubleValue.ToString(fDigit, CultureInfo.InvariantCulture);
            double convertValue = 0;
            bool succ = double.TryParse(exactStr, NumberStyles.Any, CultureInfo.InvariantCulture, out convertValue);
            if (!succ)
            {
                // If the formatted text will not parse back, the original value is kept.
                return value;
            }

            return convertValue;
        }

        private static bool CanParamConvert(string paramResultStr)
        {
            // Exact text matches against the invalid, high-linearity and low-linearity marker
            // texts decide whether a non-numeric result may take part in a unit change.
            return paramResultStr == ParamConstValues.Instance.InvalidParamValueText
                    || paramResultStr == ParamConstValues.Instance.HighLinearityParamValueText
                    || paramResultStr == ParamConstValues.Instance.LowLinearityParamValueText;
        }
    }
}
