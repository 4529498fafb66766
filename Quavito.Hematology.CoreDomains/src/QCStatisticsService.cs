/*
 * Provides a singleton that computes the mean and sample SD of one QC parameter over a set of QC
 * points. Each public overload checks its arguments, then picks the points to use.
 * CalculatePredefineValue keeps only points in control against the reference limits, and the other
 * overloads keep points that CanCalculate the parameter. The chosen points go to the private
 * CalculateVariableRange, which returns a range with null mean and SD when fewer than three points
 * remain. The multi-parameter overload repeats the single-parameter one per name, using an empty
 * unit when a name has no entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 质控数据统计服务
    /// </summary>
    public class QCStatisticsService : IQCStatisticsService
    {
        /// <summary>
        /// Variances at or below 1e-6 are treated as zero, so an SD below 0.001 is reported as 0.
        /// </summary>
        private const double DoublePrecision = 0.000001;

        private static QCStatisticsService instance = new QCStatisticsService();

        /// <summary>
        /// 数据统计服务操作类
        /// </summary>
        private QCStatisticsService()
        { }

        /// <summary>
        /// 获取QCStatisticsService操作类实例
        /// </summary>
        public static IQCStatisticsService Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Gives code inside the assembly the concrete type instead of the interface.
        /// </summary>
        internal static QCStatisticsService InstanceInternal
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// 计算预期值
        /// </summary>
        /// <param name="paramName">参数名</param>
        /// <param name="points">质控点列表</param>
        /// <param name="paramUnit">参数的单位</param>
        /// <returns>该参数的预期值</returns>
        public QCParamVariableRange CalculatePredefineValue(string paramName, IList<IQCPoint> points, string paramUnit)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                throw new ArgumentNullException("paramName");
            }

            if (points == null)
            {
                throw new ArgumentNullException("points");
            }

            if (paramUnit == null)
            {
                throw new ArgumentNullException("paramUnit");
            }

            IList<IQCPoint> tmpPoints = points.Where(pt =>
            {
                // Control status is judged in UnitContext's current unit, not in paramUnit.
                // paramUnit only labels the returned range.
                QCPointControlStatus controlStaus = pt.CalculateControlStatusUseRefLimit(paramName, UnitContext.Instance.CurrentParamUnit);
                return controlStaus == QCPointControlStatus.InControl;
            }).ToList();

            return CalculateVariableRange(paramName, tmpPoints, 3, paramUnit);
        }

        /// <summary>
        /// 计算变动均值范围
        /// </summary>
        /// <param name="paramName">参数名</param>
        /// <param name="points">质控点列表</param>
        /// <param name="paramUnit">参数的单位</param>
        /// <returns>均值范围采用均值和SD显示</returns>
        public QCParamVariableRange CalculateVariableRange(string paramName, IList<IQCPoint> points, string paramUnit)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                throw new ArgumentNullException("paramName");
            }

            if (points == null)
            {
                throw new ArgumentNullException("points");
            }

            if (paramUnit == null)
            {
                throw new ArgumentNullException("paramUnit");
            }

            IList<IQCPoint> tmpPoints = points.Where(pt =>
            {
                return pt.CanCalculate(paramName);
            }).ToList();

            return CalculateVariableRange(paramName, tmpPoints, 3, paramUnit);
        }

        public QCStatisticCalResult CalculateVariableStatisticResult(string paramName, IList<IQCPoint> points, string paramUnit)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                throw new ArgumentNullException("paramName");
            }

            if (points == null)
            {
                throw new ArgumentNullException("points");
            }

            if (paramUnit == null)
            {
                throw new ArgumentNullException("paramUnit");
            }
            var result = new QCStatisticCalResult();
            IList<IQCPoint> tmpPoints = points.Where(pt =>
            {
                return pt.CanCalculate(paramName);
            }).ToList();

            // CalCount is the filtered count and is set even when it is below the threshold, in
            // which case Range has null mean and SD.
            result.CalCount = tmpPoints.Count;
            result.Range = CalculateVariableRange(paramName, tmpPoints, 3, paramUnit);
            return result;
        }

        /// <summary>
        /// 计算参数的变动均值范围
        /// </summary>
        /// <param name="paramNames">参数名列表</param>
        /// <param name="points">质控点列表</param>
        /// <param name="paramUnits">参数单位</param>
        /// <returns>数据统计结果的Dictionary形式列表</returns>
        public Dictionary<string, QCParamVariableRange> CalculateVariableRange(IList<string> paramNames, IList<IQCPoint> points,
            Dictionary<string, string> paramUnits)
        {
            if (paramNames == null)
            {
                throw new ArgumentNullException("paramNames");
            }

            if (points == null)
            {
                throw new ArgumentNullException("points");
            }

            if (paramUnits == null)
            {
                throw new ArgumentNullException("paramUnits");
            }

            // ToDictionary throws ArgumentException if paramNames holds the same name twice.
            return paramNames.ToDictionary(n => n, n => this.CalculateVariableRange(n, points,
                paramUnits.ContainsKey(n) ? paramUnits[n] : string.Empty));
        }

        /// <summary>
        /// 计算均值和SD
        /// </summary>
        /// <param name="paramName">参数名</param>
        /// <param name="points">质控点</param>
        /// <param name="threshold">统计阈值</param>
        /// <param name="paramUnit">参数单位</param>
        /// <returns>范围</returns>
        private static QCParamVariableRange CalculateVariableRange(string paramName, IList<IQCPoint> points, int threshold, string paramUnit)
        {
            // Each point adds exactly one value to target, so pointCount is also the number of
            // values averaged.
            int pointCount = points.Count;
            if (pointCount < threshold)
            {
                return new QCParamVariableRange(paramName, null, null, paramUnit);
            }

            List<double> target = new List<double>();
            foreach (IQCPoint pt in points)
            {
                var result = pt.GetFinalResult(paramName);
                target.Add((double)result.Result);
            }

            // 参见13485-2003文档第90-91页
            double summary = 0;
            foreach (double v in target)
            {
                summary += v;
            }

            // Example: values 4, 5, 6 give mean 5, squared deviations 1 + 0 + 1 = 2, variance 2 /
            // (3 - 1) = 1 and SD 1.
            double mean = summary / pointCount;
            double totalDeviation = 0;

            foreach (double v in target)
            {
                totalDeviation += Math.Pow(v - mean, 2);
            }

            // Dividing by n - 1 gives the sample variance. The threshold of 3 checked above keeps
            // the divisor at 2 or more.
            double varianceParam = totalDeviation / (pointCount - 1);
            // Example: values 5, 5 and 5.001 give a variance of about 3.3e-7, which is clamped to
            // 0, so the SD is 0.
            varianceParam = varianceParam <= DoublePrecision ? 0 : varianceParam;
            double sd = Math.Sqrt(varianceParam);
            return new QCParamVariableRange(paramName, mean, sd, paramUnit);
        }
    }
}
