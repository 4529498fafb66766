using System;
using System.Linq;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Describe the auto audit conditions that can be implemented on current host.
    /// </summary>
    public class AutoAuditFilterCondition
    {
        public AutoAuditFilterCondition()
        {
        }

        /// <summary>
        /// Alerts are matched by their expression variable ID rather than by reference, so an alert
        /// built separately still counts as supported when its ID matches a listed one.
        /// </summary>
        private AutoAuditFilterAlertConditionComparer comppare = new AutoAuditFilterAlertConditionComparer();

        /// <summary>
        /// A parameter counts as supported if it appears in any group, so grouping does not affect
        /// validity.
        /// </summary>
        private Dictionary<RuleParamGroup, string[]> parameters = new Dictionary<RuleParamGroup, string[]>();
        private Dictionary<RuleAlertGroup, AbnormalAlert[]> alerts = new Dictionary<RuleAlertGroup, AbnormalAlert[]>();
        /// <summary>
        /// Empty by default, so every non-empty recheck instruction fails the check until this list
        /// is set.
        /// </summary>
        private string[] recheckInstructions = new string[] { };

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public Dictionary<RuleParamGroup, string[]> Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }

        /// <summary>
        /// Gets or sets the alerts.
        /// </summary>
        /// <value>The alerts.</value>
        public Dictionary<RuleAlertGroup, AbnormalAlert[]> Alerts
        {
            get { return alerts; }
            set { alerts = value; }
        }

        /// <summary>
        /// Gets or sets the Recheck Instructions.
        /// </summary>
        /// <value>The recheck instructions.</value>
        public string[] RecheckInstructions
        {
            get { return recheckInstructions; }
            set { recheckInstructions = value; }
        }


        /// <summary>
        /// Determines whether [is params valid] [the specified check params].
        /// </summary>
        /// <param name="checkParams">The check params.</param>
        /// <returns>
        ///   <c>true</c> if [is params valid] [the specified check params]; otherwise, <c>false</c>.
        /// </returns>
        public bool CheckParamsValid(params string[] checkParams)
        {
            // Stops at the first unsupported parameter; a call with no arguments returns true.
            foreach (string item in checkParams)
            {
                if (IsParamInvalid(item))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Determines whether [is alerts valid] [the specified check alerts].
        /// </summary>
        /// <param name="checkAlerts">The check alerts.</param>
        /// <returns>
        ///   <c>true</c> if [is alerts valid] [the specified check alerts]; otherwise, <c>false</c>.
        /// </returns>
        public bool CheckAlertsValid(params AbnormalAlert[] checkAlerts)
        {
            foreach (AbnormalAlert alert in checkAlerts)
            {
                if (IsAlertInvalid(alert))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Determines whether [is ReCheck Instructions valid] [the specified check ReCheck Instructions].
        /// </summary>
        /// <param name="checkInstruction">The check ReCheck Instruction.</param>
        /// <returns>
        ///   <c>true</c> if [is ReCheck Instructions valid] [the specified check ReCheck Instructions]; otherwise, <c>false</c>.
        /// </returns>
        public bool CheckReCheckInstructionsValid(string checkInstruction)
        {
            // An empty or null instruction means no recheck is requested, so it passes whatever
            // the supported list holds.
            if (string.IsNullOrEmpty(checkInstruction))
            {
                return true;
            }
            else
            {
                // Exact, case-sensitive match against the supported instructions.
                return recheckInstructions.Contains(checkInstruction);
            }           
        }

        /// <summary>
        /// Checks the expression valid.
        /// </summary>
        /// <param name="checkExpressions">The check expressions.</param>
        /// <returns></returns>
        public bool CheckExpressionValid(IList<ExpressionElement> checkExpressions)
        {
            // A null expression list is treated as empty and therefore valid.
            checkExpressions = checkExpressions ?? new ExpressionElement[] { };
            foreach (ExpressionElement item in checkExpressions)
            {
                if (!IsExpressionElementValid(item))
                {
                    return false;
                }
            }
            return true;
        }


        private bool IsParamInvalid(string param)
        {
            // Scans every group's array; the name must match exactly, including case.
            bool exist = parameters.Values.Any(v => v.Contains(param));
            return !exist;
        }

        private bool IsAlertsInvalid(IList<AbnormalAlert> alerts)
        {
            // A null alert list counts as valid because there is nothing to reject; otherwise a
            // single unsupported alert fails the whole list.
            return alerts != null && alerts.Any(a => IsAlertInvalid(a));
        }

        private bool IsAlertInvalid(AbnormalAlert alert)
        {
            bool exist = alerts.Values.Any(v => v.Contains(alert, comppare));
            return !exist;
        }

        private bool IsExpressionElementValid(ExpressionElement element)
        {
            ExpressionElementType type = element.Type;
            // Only variables refer to host capabilities; every other element type is accepted
            // without lookup.
            if (type != ExpressionElementType.Variable)
            {
                return true;
            }
            string id = element.VariableID;
            ExpressionVariableGroup group = ExpressionVariableWords.GetsVariableGroup(id);
            string outParam = string.Empty;
            bool outIsAbsolute = false;
            IList<AbnormalAlert> outAlerts = null;
            bool notFind = false;
            // Each group decodes the variable ID into the parameter name or alerts it names, then
            // checks those against the supported lists. Delta and absolute share one decoder, and
            // only the parameter name matters for support. Unknown groups pass.
            switch (group)
            {
                case ExpressionVariableGroup.Param://参数结果
                    ExpressionVariableWords.GetsParamName(id, out outParam);
                    notFind = IsParamInvalid(outParam);
                    return !notFind;
                case ExpressionVariableGroup.ParamDeltaCheckSD://参数Delta
                case ExpressionVariableGroup.ParamDeltaCheckCV://参数Absolute
                    ExpressionVariableWords.GetsDeltaCheck(id, out outParam, out outIsAbsolute);
                    notFind = IsParamInvalid(outParam);
                    return !notFind;
                case ExpressionVariableGroup.ParamCheckResult:
                    outParam = ExpressionVariableWords.GetsParamCheckResultName(id);
                    notFind = IsParamInvalid(outParam);
                    return !notFind;
                case ExpressionVariableGroup.ParamExistence://参数存在性
                    ExpressionVariableWords.GetsParamExistenceName(id, out outParam);
                    notFind = IsParamInvalid(outParam);
                    return !notFind;
                case ExpressionVariableGroup.ParamDeltaCheckExistence://参数Delta存在性
                    ExpressionVariableWords.GetsParamDeltaCheckExistenceName(id, out outParam);
                    notFind = IsParamInvalid(outParam);
                    return !notFind;
                case ExpressionVariableGroup.Alert://Alert
                    ExpressionVariableWords.GetsAlert(id, out outAlerts);
                    notFind = IsAlertsInvalid(outAlerts);
                    return !notFind;
                case ExpressionVariableGroup.AlertDelta://AlertDelta
                    ExpressionVariableWords.GetsAlertDelta(id, out outAlerts);
                    notFind = IsAlertsInvalid(outAlerts);
                    return !notFind;
                case ExpressionVariableGroup.AlertCheckResult://AlertCheckResult
                    ExpressionVariableWords.GetsAlertForChekResult(id, out outAlerts);
                    notFind = IsAlertsInvalid(outAlerts);
                    return !notFind;
                default:
                    return true;
            }
        }
    }

    /// <summary>
    /// A comparer between two abnoramal alarms.
    /// </summary>
    public class AutoAuditFilterAlertConditionComparer : IEqualityComparer<AbnormalAlert>
    {
        /// <summary>
        /// Determines whether [the specified alarms are considered equal, comparing the variable id only].
        /// </summary>
        /// <param name="x">The first alarm to compare.</param>
        /// <param name="y">The second alarm to compare.</param>
        /// <returns>
        ///     <c>true</c> if [are equal]; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(AbnormalAlert x, AbnormalAlert y)
        {
            // Two alerts are equal when their variable IDs match, whatever their other fields
            // hold.
            return ExpressionVariableWords.GetsAlertVariableID(x) == ExpressionVariableWords.GetsAlertVariableID(y);
        }

        /// <summary>
        /// Returns a hash code for this instance comparing the variable id only.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int GetHashCode(AbnormalAlert obj)
        {
            // Hashes the same ID that Equals compares, so alerts that compare equal always land in
            // the same bucket.
            return ExpressionVariableWords.GetsAlertVariableID(obj).GetHashCode();
        }
    }
}
