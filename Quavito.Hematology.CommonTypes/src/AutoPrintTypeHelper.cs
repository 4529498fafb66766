/*
 * Decides whether a sample should be auto-printed for a given trigger, report type and list of
 * tests. The public extension method reads each test's type and print state through
 * caller-supplied delegates. It asks ReportTypeHelper which test types the report prints for that
 * trigger, and hands the check to a private helper that only looks at tests not yet printed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 自动打印时机
    /// </summary>
    public static class AutoPrintTypeHelper
    {
        /// <summary>
        /// 查询是否需要进行自动打印
        /// </summary>
        /// <typeparam name="T">T为一个引用类型</typeparam>
        /// <param name="printType">自动打印时机</param>
        /// <param name="reportType">系统报告输出类型</param>
        /// <param name="tests">检验项目</param>
        /// <param name="typeFetcher">检验项目类型get方法</param>
        /// <param name="stateFetcher">检验项目打印状态get方法</param>
        /// <returns>需要打印时返回true</returns>
        public static bool NeedPrint<T>(this AutoPrintType printType, ReportType reportType, IList<T> tests, Func<T, TestType> typeFetcher, Func<T, TestPrintState> stateFetcher) where T : class
        {
            // Any null list or delegate means no print, before the trigger is examined.
            if (tests == null || typeFetcher == null || stateFetcher == null)
            {
                return false;
            }
            TestType[] printTypes;

            switch (printType)
            {
                // For the audit trigger the tests themselves are not inspected: printing is needed
                // whenever the report type maps to at least one print test type.
                case AutoPrintType.SampleAudited:
                    printTypes = ReportTypeHelper.GetPrintTests(reportType);
                    return printTypes != null && printTypes.Length > 0;
                case AutoPrintType.SampleArrived:
                    return NeedPrint(ReportTypeHelper.GetPrintTests(reportType), tests, typeFetcher, stateFetcher);
                // The micro-check trigger uses the report type's micro-check print list instead of
                // the normal print list.
                case AutoPrintType.SampleWaitingMicro:
                    return NeedPrint(ReportTypeHelper.GetMicroCheckPrintTests(reportType), tests, typeFetcher, stateFetcher);
                // None and any value not listed fall through to false.
                default:
                case AutoPrintType.None:
                    break;
            }

            return false;
        }

        private static bool NeedPrint<T>(TestType[] testTypes, IList<T> tests, Func<T, TestType> typeFetcher) where T : class
        {
            if (testTypes == null || tests == null || typeFetcher == null)
            {
                return false;
            }

            return tests.Any(o => testTypes.Contains(typeFetcher(o)));
        }

        /// <summary>
        /// Drops tests already marked HasPrinted, then returns true if any remaining test has a
        /// type in testTypes. Example: testTypes {X}, test A of type X already printed and test B
        /// of type Y not printed gives false, since A is filtered out and Y is not listed.
        /// </summary>
        private static bool NeedPrint<T>(TestType[] testTypes, IList<T> tests, Func<T, TestType> typeFetcher, Func<T, TestPrintState> stateFetcher) where T : class
        {
            if (testTypes == null || tests == null || typeFetcher == null || stateFetcher == null)
            {
                return false;
            }

            IEnumerable<T> unprintedTests = tests.Where(t => stateFetcher(t) != TestPrintState.HasPrinted);
            return unprintedTests.Any(t => testTypes.Contains(typeFetcher(t)));
        }
    }
}
