/*
 * Decides whether one QC data point is below, above or inside the reference range of its
 * parameter. The public overload passes the shared UnitConvertInfoCollection instance to the
 * internal overload. That overload formats the result value, the reference mean and the limit
 * through their unit conversion info and parses each back to a double. It then compares the value
 * against mean minus limit (floored at zero) and mean plus limit. Null inputs or any value that
 * does not parse give None.
 */
using System;

using Quavito.Hematology.Utility;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 质控计算服务。
    /// </summary>
    public class QCCalculateService : IQCCalculateService
    {
        /// <summary>
        /// Created during type initialization; the Instance property hands out this one object to
        /// every caller.
        /// </summary>
        private static IQCCalculateService instance = new QCCalculateService();

        /// <summary>
        /// 获取单例服务。
        /// </summary>
        public static IQCCalculateService Instance
        {
            get
            {
                return QCCalculateService.instance;
            }
        }

        /// <summary>
        /// 取得格式化后的结果值，如果结果不是数值或转换失败，则返回null。
        /// </summary>
        /// <param name="uci">单位转换信息</param>
        /// <param name="result">结果</param>
        /// <returns>Double类型</returns>
        private static double? TryGetValue(UnitConvertInfo uci, QCPointParamFinalResult result)
        {
            object rawResult = result.Result;
            // A result that is not a boxed double, null included, gives null, which makes the
            // caller return None.
            if (!(rawResult is double))
            {
                return null;
            }
            // 假设无精度丢失
            string formatedResult = QCPointParamFinalResult.FormatParamValue(uci, rawResult);
            // Formatting and then parsing again means the comparison uses the value as formatted
            // for its unit, not the raw double.
            return TryParse(formatedResult);
        }
        /// <summary>
        /// 将文本转换为Double，如果转换失败，则返回null。
        /// </summary>
        /// <param name="text">文本</param>
        /// <returns>Double类型</returns>
        private static double? TryParse(string text)
        {
            double value = 0;
            // This overload parses with the current culture, so the formatted text must follow
            // that culture's number format or the value counts as missing.
            bool parsed = double.TryParse(text, out value);
            if (!parsed)
            {
                return null;
            }
            return value;
        }

        #region IQCCalculateService

        /// <summary>
        /// 计算High/low Alarm指示。
        /// </summary>
        /// <param name="refLimit">QC范围信息。</param>
        /// <param name="result">指定的数据点，包括参数，数值，单位，系统自动定义的bFirst标识、bN标识。</param>
        /// <returns>计算结果Alarm指示。</returns>
        public HighLowAlaram CalculateHighLowAlarm(
            QCParamRefLimit refLimit, QCPointParamFinalResult result)
        {
            return this.CalculateHighLowAlarm(UnitConvertInfoCollection.Instance, refLimit, result);
        }

        /// <summary>
        /// 计算High/low Alarm指示。
        /// </summary>
        /// <param name="ucic">质控中使用的单位转换信息。</param>
        /// <param name="refLimit">QC范围信息。</param>
        /// <param name="result">指定的数据点，包括参数，数值，单位，系统自动定义的bFirst标识、bN标识。</param>
        /// <returns>计算结果Alarm指示。</returns>
        internal HighLowAlaram CalculateHighLowAlarm(
            UnitConvertInfoCollection ucic, QCParamRefLimit refLimit, QCPointParamFinalResult result)
        {
            if (refLimit == null || result == null)
            {
                return HighLowAlaram.None;
            }

            //
            // 规则:
            //      计算前都进行数据格式化。
            // (值 - max(0, 参考均值 - 限)) < -Epsilon 为Low
            // (值 - (参考均值 + 限)) > Epsilon 为High
            //
            //
            UnitConvertInfo uciFrom = ucic.GetConvertInfo(result.Name, result.Unit);
            double? value = TryGetValue(uciFrom, result);
            // The reference mean and limit are formatted with the conversion info for the limit's
            // own parameter name and unit, which can differ from the result's name and unit.
            UnitConvertInfo uciOri = ucic.GetConvertInfo(refLimit.ParamName, refLimit.Unit);
            string formatedRef = QCParamRefLimit.Format(uciOri, refLimit.RefValue);
            double? refValue = TryParse(formatedRef);
            string formatedLimit = QCParamRefLimit.Format(uciOri, refLimit.Limit);
            double? limit = TryParse(formatedLimit);
            if (!value.HasValue || !refValue.HasValue || !limit.HasValue)
            {
                return HighLowAlaram.None;
            }
            // 结果检验
            double min = Math.Max(0, refValue.Value - limit.Value);
            double max = refValue.Value + limit.Value;
            // double.Epsilon is the smallest positive double, so these tests act as strict
            // less-than and greater-than, and a value exactly on a bound raises no alarm. Low is
            // checked first and wins if both hold.
            bool lowAlarm = value - min < -double.Epsilon;
            bool highAlarm = value - max > double.Epsilon;
            if (lowAlarm)
            {
                return HighLowAlaram.Low;
            }
            if (highAlarm)
            {
                return HighLowAlaram.High;
            }
            return HighLowAlaram.None;
        }
        #endregion

        /// <summary>
        /// 默认构造函数。
        /// </summary>
        public QCCalculateService()
        {
        }
    }
}
