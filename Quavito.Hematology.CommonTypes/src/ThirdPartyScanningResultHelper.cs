/*
 * Formats a value for display and maps the not-applicable marker to NA.
 */
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 扫描结果辅助类
    /// </summary>
    public class ThirdPartyScanningResultHelper
	{
		/// <summary>
		/// 格式化百分比
		/// </summary>
		/// <param name="val">值</param>
		/// <param name="digit">小数点几位</param>
		/// <returns>百分比</returns>
		public static string FormatPercentageValue(object val, int digit)
		{
			if (val == null)
			{
				// A null value gives an empty string.
				return string.Empty;
			}
			else if (val is double)
			{
				double value = (double)val;
				// An exact match with the not-applicable marker is checked before formatting.
				if (value == ParamConstValues.Instance.NotApplicableParamValue)
				{
					return "NA";
				}
                // For example, 3.14159 with digit 2 gives "3.14"; the value is not multiplied by
                // 100.
                return value.ToString(string.Format(CultureInfo.InvariantCulture, "F{0}", digit), CultureInfo.CurrentCulture);

			}
			else
			{
				// Values that are not doubles ignore digit.
				return val.ToString();
			}
		}
	}
}
