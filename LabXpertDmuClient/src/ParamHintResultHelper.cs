/*
 * Builds the four-character flag string and the high/low alarm shown next to a parameter result.
 * The public CalHintResult turns away a missing model or result, then passes the model's ParamFlag
 * bits and a deferred high/low calculator to the private overload. That overload fills a char
 * array whose slots are: 0 exception mark, 1 edit mark, 2 high/low mark, 3 temperature mark. The
 * calculator rounds the result and both limits to the unit's digit count from
 * DictionaryServiceOP.UnitConvertInfos, or to the custom digit count. It then compares them with a
 * tolerance of one tenth of the last shown digit.
 */
using System;
using System.Linq;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using System.Globalization;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using HighLowAlaram = Quavito.Hematology.CommonTypes.HighLowAlaram;
    public static class ParamHintResultHelper
    {
        public static HintResult CalHintResult(char highChar, char lowChar, ParamModel paramObj)
        {
            //标志字符串 标志（内+外+RE）

            if (paramObj == null || paramObj.Result == null)
            {
                // A missing model or result gives an empty HintStr rather than four spaces, and no
                // alarm.
                return GetEmptyHintResult();
            }

            // Wrapped in a delegate so that the unit lookup and rounding run only when the flags
            // call for a high/low check.
            Func<HighLowAlaram> calculator = () => { return CalParamHighLowFlag(paramObj); };
            return CalHintResult(highChar, lowChar, paramObj.Flag, calculator);
        }

        /// <summary>
        /// Any flag that is not set leaves its slot as a space, so the string keeps its length and
        /// each mark keeps its column.
        /// </summary>
        private static HintResult CalHintResult(char highChar, char lowChar, ParamFlag flag, Func<HighLowAlaram> calHighLowFlag)
        {
            HintResult result = GetEmptyHintResult();

            char[] resultArray = new char[4] { ' ', ' ', ' ', ' ' };
            #region get char for H/L flag
            char hChar = highChar;
            char lChar = lowChar;
            #endregion

            #region get char for Eotion flag
            // Only the first character of each resource string is used, so each must be non-empty
            // or indexing [0] throws.
            char rFlag = ResManager.GetStrOrId("IDS_R_FLAG_1")[0];
            char eFlag = 'R';

            char shapeLeucocytes = '@';
            char flagMaunal = ResManager.GetStrOrId("IDS_E_FLAG_1")[0];
            char flagConfirmed = ResManager.GetStrOrId("IDS_E_FLAG_2")[0];
            #endregion

            #region get chars for Exception flag
            char triggered = '&';
            char dilute = 'T';
            #endregion

            #region 定量不标记测量数据警告【除度和温度】的情况下，最多有三个显示标志，按照异常标志，情绪标志，高低标志 顺序进行显示
            #region 异常标志
            // HideFlag results get no temperature, high/low, edit or exception marks. Only the
            // OverLimit marks still apply to them.
            bool isQualitativeParam = (flag & ParamFlag.HideFlag) == ParamFlag.HideFlag;
            bool isNotQualitativeParam = !isQualitativeParam;
            if (isNotQualitativeParam && (flag & ParamFlag.TempAlarm) == ParamFlag.TempAlarm)
            {
                resultArray[3] = dilute;
            }
            #endregion

            #region 高低标志

            if (!isQualitativeParam)
            {
                // Hlalarm is set only here, so HideFlag results keep the None given by
                // GetEmptyHintResult.
                result.Hlalarm = calHighLowFlag();
                if (result.Hlalarm == HighLowAlaram.High)
                {
                    resultArray[2] = hChar;
                }
                else if (result.Hlalarm == HighLowAlaram.Low)
                {
                    resultArray[2] = lChar;
                }
            }
            #endregion

            #region 情绪标志
            // These checks share slot 1, so a later match overwrites an earlier one. OverLimit wins
            // over Modify, then Dubitable.
            if (isNotQualitativeParam && (flag & ParamFlag.Dubitable) == ParamFlag.Dubitable)
            {
                //R标记
                resultArray[1] = eFlag;
            }
            if (isNotQualitativeParam && (flag & ParamFlag.Modify) == ParamFlag.Modify)
            {
                //手动修改标记
                resultArray[1] = rFlag;
            }
            if (isNotQualitativeParam && (flag & ParamFlag.OverLimit) == ParamFlag.OverLimit)
            {
                //异常淋巴细胞标记
                resultArray[1] = shapeLeucocytes;
            }
            // These two checks ignore HideFlag, so a HideFlag result with OverLimit still gets a
            // mark in slot 1. Both test the same bit, so slot 1 ends as flagConfirmed whenever
            // OverLimit is set.
            if ((flag & ParamFlag.OverLimit) == ParamFlag.OverLimit)
            {
                resultArray[1] = flagMaunal;
            }

            if ((flag & ParamFlag.OverLimit) == ParamFlag.OverLimit)
            {
                resultArray[1] = flagConfirmed;
            }
            #endregion

            #region 异常标志
            // Corrected puts '&' in slot 0, for non-HideFlag results only.
            if (isNotQualitativeParam && (flag & ParamFlag.Corrected) == ParamFlag.Corrected)
            {
                resultArray[0] = triggered;
            }
            #endregion
            #endregion

            // Always four characters. For example, TempAlarm plus Corrected on a high result gives '&',
            // ' ', highChar, 'T'.
            result.HintStr = new string(resultArray);

            return result;
        }

        /// <summary>
        /// Calculate the alarm value of the paramater
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        private static HighLowAlaram CalParamHighLowFlag(ParamModel para)
        {
            return CalParamHighLowFlag(para.Name, para.Result, para.Unit, para.Low, para.High, para.IsCustomParam(), para.CustomParamDispalyDigital);
        }

        /// <summary>
        /// param high/low flag
        /// </summary>
        /// <param name="name">Name of param.</param>
        /// <param name="result">The result.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="low">The low.</param>
        /// <param name="high">The high.</param>
        /// <returns></returns>
        private static HighLowAlaram CalParamHighLowFlag(string name, object result, string unit, double low, double high, bool isCustomParam, int customPrecision)
        {
            const string overflowString = ">";
            // Custom parameters skip the unit table. Otherwise the first entry matching both name
            // and unit supplies the digit count. No match leaves info null, so values are compared
            // unrounded with a double.Epsilon tolerance.
            UnitConvertInfo info = isCustomParam ? null : DictionaryServiceOP.UnitConvertInfos.FirstOrDefault(i =>
            {
                return i.ParamName == name && i.Unit == unit;
            });

            if (result is double)
            {
                double val = (double)result;
                val = Round(info, val, isCustomParam, customPrecision);
                double lowVal = Round(info, low, isCustomParam, customPrecision);
                double highVal = Round(info, high, isCustomParam, customPrecision);
                double precision = GetPrecision(info, isCustomParam, customPrecision);
                // Example with digit 1 and low 3.5: a result of 3.44 rounds to 3.4 and precision
                // is 0.01, and 3.4 − 3.5 = −0.1 < −0.01, so it is Low. A result of 3.46 rounds to
                // 3.5 and gives no alarm. A limit equal to EmptyParamValue means that side has no
                // limit. Low is tested first.
                if (lowVal != DictionaryServiceOP.ParamConstValues.EmptyParamValue && val - lowVal < -precision)
                    return HighLowAlaram.Low;

                if (highVal != DictionaryServiceOP.ParamConstValues.EmptyParamValue && val - highVal > precision)
                    return HighLowAlaram.High;
            }
            else if (result != null && !isCustomParam && name == DictionaryServiceOP.ParamNameWords.HSCrp && result.ToString().Contains(overflowString))
            {
                // Non-numeric results raise High only for a non-custom HSCrp result whose text
                // contains '>'. Every other string result gives None.
                return HighLowAlaram.High;
            }

            return HighLowAlaram.None;
        }

        /// <summary>
        /// Round the val to the correct digit based on the unit information given
        /// </summary>
        /// <param name="info"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        private static double Round(UnitConvertInfo info, double val, bool isCustom, int customDigit)
        {
            // Without unit info for a non-custom parameter the value is left as is.
            // EmptyParamValue also passes through unchanged, so the caller's no-limit test still
            // matches it exactly.
            if (info == null && !isCustom)
            {
                return val;
            }

            if (val == DictionaryServiceOP.ParamConstValues.EmptyParamValue)
            {
                return val;
            }

            string format = string.Format(CultureInfo.InvariantCulture, "F{0}", isCustom ? customDigit : info.Digit);
            // Rounds by a trip through text. For example, format F2 turns 5.678 into "5.68", which
            // parses back as 5.68. Formatting and parsing use the same culture so the decimal
            // separator agrees. A failed parse is logged and the unrounded value is returned.
            string sval = val.ToString(format, CultureInfo.CurrentCulture);

            double valRound = val;
            if (!double.TryParse(sval, NumberStyles.Any, CultureInfo.CurrentCulture, out valRound))
            {
                GenericLogger<TraceLogger>.RecordInfo("ParamObject.Round:parse sval fail, info is {0}, val is {1}.", info, val);

                return val;
            }

            return valRound;
        }

        /// <summary>
        /// get precise based on the unit information given
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private static double GetPrecision(UnitConvertInfo info, bool isCustom, int customDigit)
        {
            if (info == null && !isCustom)
            {
                return double.Epsilon;
            }

            int digit = isCustom ? customDigit : info.Digit;
            if (digit < 0)
            {
                return double.Epsilon;
            }

            // One tenth of the last shown digit: digit 2 gives 0.001 and digit 0 gives 0.1.
            // Negative digit counts fall back to double.Epsilon above.
            return 1.0/Math.Pow(10, digit + 1);
        }

        private static HintResult GetEmptyHintResult()
        {
            return new HintResult()
                       {
                           HintStr = string.Empty,
                           Hlalarm = HighLowAlaram.None
                       };
        }
    }
}
