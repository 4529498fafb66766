/*
 * Validates a flag condition expression by asking the specialist service which report types it
 * uses, then checking that they are all one type and all among the supported types. The class is a
 * single eagerly created instance reached through Instance.
 */
using System;
using System.Linq;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class DBQueryConditionHelper
    {
        private static DBQueryConditionHelper instance = new DBQueryConditionHelper();
        private DBQueryConditionHelper()
        {
        }

        public static DBQueryConditionHelper Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The supported-type check runs first, so an empty support list rejects even an empty
        /// expression. A null or empty expression is otherwise accepted. A null answer from the
        /// service is invalid. The Distinct count must be exactly 1, so [A, A] passes, while [A, B]
        /// or an empty array fails. promptMsg is set to a resource string on every failure.
        /// </summary>
        public bool CheckFlagReportTypeContitionValid(string expressionStr, ReportType[] supportReportTypes, out string promptMsg)
        {
            promptMsg = string.Empty;
            if (supportReportTypes == null || supportReportTypes.Length <= 0)
            {
                promptMsg = ResManager.GetStrOrId("IDS_INVALID_INPUT");
                return false;
            }

            if (string.IsNullOrEmpty(expressionStr))
            {
                return true;
            }

            ReportType[] usedReportTypes = ClientServiceOP.Instance.SpecialistService.GetFlagExpressionReportTypes(expressionStr);
            if (usedReportTypes == null)
            {
                promptMsg = ResManager.GetStrOrId("IDS_INVALID_INPUT");
                return false;
            }

            bool allTheSame = usedReportTypes.Distinct().Count() == 1;
            if (!allTheSame)
            {
                //表达式设置错误：所有条件必须使用同一种检测类型。
                promptMsg = ResManager.GetStrOrId("IDS_ADVANCE_FLAG_CONDITION_EXPRESSION_ERROR");
                return false;
            }

            // The service is queried again; a null result or any type outside supportReportTypes
            // fails with the report-consistency message.
            usedReportTypes = ClientServiceOP.Instance.SpecialistService.GetFlagExpressionReportTypes(expressionStr);
            bool validExp = usedReportTypes != null && usedReportTypes.All(n => supportReportTypes.Contains(n));
            if (!validExp)
            {
                promptMsg = ResManager.GetStrOrId("IDS_ADVANCE_FLAG_CONDITION_REPORT_CONSISTENCY");
                return false;
            }
            return true;
        }
    }
}
