using Quavito.Hematology.CommonTypes;
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains {
  /// <summary>
  /// Statistics over QC points. The dictionary overload below handles many parameters at once.
  /// </summary>
  public interface IQCStatisticsService {
    // There need return three types of value
    // One:All ranges are empty, unselect the all range
    // Second: All ranges are valid, select the all range
    // Third:Some corresponding range are valid and the rest are empty, select the only valid range
    QCParamVariableRange CalculatePredefineValue(string paramName, IList<IQCPoint> points, string paramUnit);
    // There need return three types of value
    // One:All ranges are empty, unselect the all range
    // Second: All ranges are valid, select the all range
    // Third:Some corresponding range are valid and the rest are empty, select the only valid range
    QCParamVariableRange CalculateVariableRange(string paramName, IList<IQCPoint> points, string paramUnit);
    /// <summary>
    /// This returns a full statistic result for one parameter instead of only a range.
    /// </summary>
    QCStatisticCalResult CalculateVariableStatisticResult(string paramName, IList<IQCPoint> points, string paramUnit);
    /// <summary>
    /// paramUnits gives the unit for each name in paramNames. The result maps each parameter name
    /// to its range.
    /// </summary>
    Dictionary<string, QCParamVariableRange> CalculateVariableRange(IList<string> paramNames, IList<IQCPoint> points, Dictionary<string, string> paramUnits);
   }
}
