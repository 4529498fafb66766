using System;
using System.Globalization;
using System.Text;
using Quavito.Hematology.CommonTypes;

namespace LabXpertDmuClient
{
    /// <summary>
    /// What the consistency screens show of a computed parameter result.
    /// </summary>
    public static class ConsistencyParamComputeResultExtension
    {
        /// <summary>
        /// Tooltip text: the result with its high/low flag and unit, then the range and the
        /// deviation when they are known. A null spec uses the default flag texts.
        /// </summary>
        public static string Format(this ConsistencyParamComputeResult result, Quavito.Hematology.LabXpertServices.SampleFormattingSpecification spec)
        {
            if (result == null)
            {
                return string.Empty;
            }

            spec = spec ?? Quavito.Hematology.LabXpertServices.SampleFormattingSpecification.CreateDefault();
            string flag = result.Alaram == HighLowAlaram.High ? spec.ParamHighFlagText
                : result.Alaram == HighLowAlaram.Low ? spec.ParamLowFlagText : string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.Append(result.ParamName).Append(": ").Append(Convert.ToString(result.Result, CultureInfo.CurrentCulture)).Append(flag);
            if (!string.IsNullOrEmpty(result.Unit))
            {
                sb.Append(' ').Append(result.Unit);
            }
            if (result.Low.HasValue || result.Upper.HasValue)
            {
                sb.AppendLine().Append(result.Low.HasValue ? result.Low.Value.ToString(CultureInfo.CurrentCulture) : string.Empty)
                    .Append(" - ").Append(result.Upper.HasValue ? result.Upper.Value.ToString(CultureInfo.CurrentCulture) : string.Empty);
            }
            if (result.Deviation.HasValue)
            {
                sb.AppendLine().Append(result.Deviation.Value.ToString(CultureInfo.CurrentCulture))
                    .Append(result.DeviationType == OffsetType.PercentVal ? "%" : string.Empty);
            }
            return sb.ToString();
        }
    }
}
