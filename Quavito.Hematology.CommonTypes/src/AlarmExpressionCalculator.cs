/*
 * Links alarm expressions to abnormal alerts and, through them, to test types and report types,
 * and evaluates one alarm variable against raw alarm data. GetAbnormalAlertsByExpression is the
 * shared step: it keeps only Variable elements whose IDs ExpressionVariableWords.GetsAlert
 * recognises and joins their alerts into one list. GetAlarmExpressionElementsTestType and
 * GetFlagExpressionReportTypes map that list through AbnormalAlertHelper and drop repeats. The
 * report-type path first parses a flag expression string with
 * DefaultRouteGraphTranslator.ToExpression. InterpretFlagVariable wraps the answer of
 * AbnormalAlertHelper.HasFlagAlarm in a Bool element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Quavito.Hematology.CommonTypes
{
    public static class AlarmExpressionCalculator
    {
        /// <summary>
        /// Returns null, not a false element, when either argument is null or the variable ID is
        /// not an alert word. Callers must therefore tell "not an alarm variable" apart from "alarm
        /// not raised".
        /// </summary>
        public static ExpressionElement InterpretFlagVariable(IEnumerable<byte[]> alarmsData, VariableExpressionElementValue variable)
        {
            if (null == alarmsData || null == variable)
            {
                return null;
            }

            // 解析出报警标志需要用读取的SampleInfo报警标识，生成ExpressionElement，形如['SampleAbnormalFlag.Alert', bool，true]
            string testType = variable.ID;
            IList<AbnormalAlert> alerts = null;
            bool isTestType = ExpressionVariableWords.GetsAlert(testType, out alerts);
            if (!isTestType)
            {
                return null;//若ExpressionElement不包括‘.Alert’,返回null，不需要解析
            }

            // Both branches just wrap the HasFlagAlarm result as a Bool element.
            if (!AbnormalAlertHelper.HasFlagAlarm(alarmsData, alerts))
            {
                return new ExpressionElement(ExpressionElementType.Bool, false);
            }
            else
            {
                return new ExpressionElement(ExpressionElementType.Bool, true);
            }
        }

        /// <summary>
        /// 根据报警表达式解析ExpressionElement，得到对应的TestType
        /// </summary>
        /// <param name="expressionValues">报警表达式解析ExpressionElement</param>
        public static List<TestType> GetAlarmExpressionElementsTestType(IList<ExpressionElement> expressionValues)
        {
            // An empty list is returned rather than null, so callers can iterate without a null
            // check.
            if (null == expressionValues || expressionValues.Count<ExpressionElement>() <= 0)
            {
                return new List<TestType>();
            }

            List<TestType> testTypes = new List<TestType>();
            IList<AbnormalAlert> listAlerts = GetAbnormalAlertsByExpression(expressionValues);
            foreach (AbnormalAlert alert in listAlerts)
            {
                List<TestType> alertTestTypes = AbnormalAlertHelper.GetAlertTestType(alert);
                foreach (TestType testType in alertTestTypes)
                {
                    // Contains keeps each test type once, in first-seen order: alerts yielding
                    // [T1, T2] and then [T2, T3] give [T1, T2, T3].
                    if (!testTypes.Contains(testType))
                    {
                        testTypes.Add(testType);
                    }
                }
            }

            return testTypes;
        }

        /// <summary>
        /// 根据FlagExpression获取ReportType
        /// </summary>
        public static List<ReportType> GetFlagExpressionReportTypes(string flagExpression)
        {
            if (string.IsNullOrEmpty(flagExpression))
            {
                return new List<ReportType>();
            }

            IList<ExpressionElement> expressionValues = DefaultRouteGraphTranslator.ToExpression(flagExpression);
            // A null parse result is treated like an empty expression.
            if (expressionValues == null)
            {
                return new List<ReportType>();
            }

            IList<AbnormalAlert> listAlerts = GetAbnormalAlertsByExpression(expressionValues);

            List<ReportType> reportTypes = new List<ReportType>();
            foreach (AbnormalAlert alert in listAlerts)
            {
                List<ReportType> alertReportTypes = AbnormalAlertHelper.GetAlertReportType(alert);
                foreach (ReportType reportType in alertReportTypes)
                {
                    if (!reportTypes.Contains(reportType))
                    {
                        reportTypes.Add(reportType);
                    }
                }
            }

            return reportTypes;
        }

        /// <summary>
        /// Alerts are not de-duplicated here, so a variable that appears twice in the expression
        /// adds its alerts twice. The two methods above remove repeats only in their own result
        /// lists. Elements of any type other than Variable are skipped.
        /// </summary>
        public static IList<AbnormalAlert> GetAbnormalAlertsByExpression(IList<ExpressionElement> expressionValues)
        {
            if (null == expressionValues || expressionValues.Count<ExpressionElement>() <= 0)
            {
                return new List<AbnormalAlert>();
            }

            List<AbnormalAlert> lstAlerts = new List<AbnormalAlert>();
            foreach (ExpressionElement element in expressionValues)
            {
                if (element.Type == ExpressionElementType.Variable)//变量类型，调取对应的AbnormalAlert
                {
                    IList<AbnormalAlert> listAlerts = null;
                    bool isAlert = ExpressionVariableWords.GetsAlert(element.VariableID, out listAlerts);//比如SampleFlag，返回SampleFlag对象的各种属性
                    if (isAlert)
                    {
                        lstAlerts.AddRange(listAlerts);
                    }
                }
            }

            return lstAlerts;
        }
    }
}
