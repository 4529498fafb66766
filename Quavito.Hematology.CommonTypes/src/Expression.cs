/*
 * Maps expression-language variable IDs and operator tokens to their metadata.
 * ExpressionVariableWords uses reflection once, at type initialization, to read every static field
 * carrying an ExpressionVariableAttribute or RuleToolAttribute. It keys each map by the field's
 * string value. All lookup methods then answer from these two dictionaries: forward from an ID to
 * its group, parameter name, alerts or element type, and backward from a parameter name or alert
 * to an ID. MarkWords defines the operator and function tokens and ranks them by precedence, for
 * an expression parser to compare.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    public static partial class ExpressionVariableWords
    {
        /// <summary>
        /// The string value, not the field name, becomes the key in VariableMap, and
        /// IsFirstTimeHitVariable compares against this exact value.
        /// </summary>
        [ExpressionVariable(Group=ExpressionVariableGroup.Other,ExpressionElementType=ExpressionElementType.Bool)]
        public const string VariableFirstTimeNoHistoryPass = "IDS_FIRSTTIME_NO_HISTORY_PASS";        
        
        /// <summary>
        /// Built once from the attributed fields; its keys are the field values. Every public
        /// lookup in this class reads from it.
        /// </summary>
        private static readonly Dictionary<string, ExpressionVariableAttribute> VariableMap = CreateVariableMap();
        /// <summary>
        /// Keyed by the field value of each RuleTool field, with the attribute's ID as the value;
        /// the two RuleTool lookups read it in opposite directions.
        /// </summary>
        private static readonly Dictionary<string, RuleToolAttribute> RuleToolMap = CreateRuleToolMap();
        
        /// <summary>
        /// Must stay below VariableMap: static initializers in this part run in textual order, and
        /// CreateParamAlertCheckResultIDs reads VariableMap.
        /// </summary>
        private static readonly string[] AllParamAlertCheckResultIDsInternal = CreateParamAlertCheckResultIDs();
        
        public static string[] AllVariables
        {
            // Copies the keys into a new array on each call, so callers can change the result
            // without touching the map.
            get { return VariableMap.Keys.ToArray(); }
        }

        public static string[] AllParamAlertCheckResultIDs
        {
            // Returns the single array computed at type initialization, the same instance on every
            // call.
            get { return AllParamAlertCheckResultIDsInternal; }
        }

        public static bool IsFirstTimeHitVariable(string variable)
        {
            return variable == VariableFirstTimeNoHistoryPass;
        }

        private static string[] CreateParamAlertCheckResultIDs()
        {
            // Keeps the IDs whose group is either ParamCheckResult or AlertCheckResult.
            return VariableMap.Keys.Where(k => VariableMap[k].Group == ExpressionVariableGroup.ParamCheckResult
                                            || VariableMap[k].Group == ExpressionVariableGroup.AlertCheckResult).ToArray();
        }
        
        private static Dictionary<string, RuleToolAttribute> CreateRuleToolMap()
        {
            Dictionary<string, RuleToolAttribute> table = new Dictionary<string, RuleToolAttribute>();
            List<KeyValuePair<FieldInfo, RuleToolAttribute>> tools = ReflectionHelper.ReadStaticFieldAttributes<RuleToolAttribute>(typeof(ExpressionVariableWords));
            foreach (KeyValuePair<FieldInfo, RuleToolAttribute> pair in tools)
            {
                // GetValue(null) reads a static or const field's value, and the cast assumes it is
                // a string. Dictionary.Add throws if two tool fields share a value, which makes
                // type initialization fail.
                table.Add((string)pair.Key.GetValue(null), pair.Value);
            }
            return table;
        }

        private static Dictionary<string, ExpressionVariableAttribute> CreateVariableMap()
        {
            // Each pair holds an attributed static field of this class together with its attribute
            // instance.
            List<KeyValuePair<FieldInfo, ExpressionVariableAttribute>> words = ReflectionHelper.ReadStaticFieldAttributes<ExpressionVariableAttribute>(typeof(ExpressionVariableWords));

            Dictionary<string, ExpressionVariableAttribute> table = new Dictionary<string, ExpressionVariableAttribute>();

            foreach (KeyValuePair<FieldInfo,ExpressionVariableAttribute> pair in words)
            {
                // As in the tool map, a duplicated field value throws here during type
                // initialization, so each variable string must be unique.
                table.Add((string)pair.Key.GetValue(null), pair.Value);
            }

            return table;

        }
        
        public static ExpressionElementType GetsExpressionElementType(string id)
        {
            // Unknown IDs yield None instead of throwing. A null id still throws, because
            // Dictionary.ContainsKey rejects null keys.
            if (!VariableMap.ContainsKey(id))
            {
                return ExpressionElementType.None;
            }
            return VariableMap[id].ExpressionElementType;
        }

        public static bool IsVariable(string text)
        {
            return VariableMap.ContainsKey(text);
        }

        public static bool GetsParamExistenceName(string id,out string paramName)
        {
            // The out value is set to empty before any early return, so callers always get a
            // non-null string.
            paramName=string.Empty;
            if (!VariableMap.ContainsKey(id))
            {
                return false;
            }
            if (VariableMap[id].Group != ExpressionVariableGroup.ParamExistence)
            {
                return false;
            }
            paramName = VariableMap[id].ParamName;
            return true;
        }

        /// <summary>
        /// Works like GetsParamExistenceName but accepts only the ParamDeltaCheckExistence group.
        /// </summary>
        public static bool GetsParamDeltaCheckExistenceName(string id, out string paramName)
        {
            paramName = string.Empty;
            if (!VariableMap.ContainsKey(id))
            {
                return false;
            }
            if (VariableMap[id].Group != ExpressionVariableGroup.ParamDeltaCheckExistence)
            {
                return false;
            }
            paramName = VariableMap[id].ParamName;
            return true;
        }
        
        
        public static bool GetsParamName(string var,out string paramName)
        {
            if (string.IsNullOrEmpty(var))
            {
                throw new ArgumentNullException("var");
            }
            paramName = string.Empty;
            // Comparing k == var makes this an exact-key lookup limited to the Param group.
            // FirstOrDefault yields null when nothing matches, which the next check treats as not
            // found.
            string id = VariableMap.Keys.FirstOrDefault(k => k==var &&  VariableMap[k].Group == ExpressionVariableGroup.Param);
            if (string.IsNullOrEmpty(id))
            {
                return false;
            }
            paramName = VariableMap[id].ParamName;
            return true;
        }

        /// <summary>
        /// Finds an ID in the Alert group. The alerts returned are the array held by the map's
        /// attribute, not a copy.
        /// </summary>
        public static bool GetsAlert(string var, out IList<AbnormalAlert> alerts)
        {
            if (string.IsNullOrEmpty(var))
            {
                throw new ArgumentNullException("var");
            }

            alerts = null;

            string id = VariableMap.Keys.FirstOrDefault(k => k == var && VariableMap[k].Group == ExpressionVariableGroup.Alert);

            if (string.IsNullOrEmpty(id))
            {
                return false;
            }

            alerts = VariableMap[id].Alerts;
            return true;
        }

        /// <summary>
        /// Same as GetsAlert but restricted to the AlertDelta group.
        /// </summary>
        public static bool GetsAlertDelta(string var, out IList<AbnormalAlert> alerts)
        {
            if (string.IsNullOrEmpty(var))
            {
                throw new ArgumentNullException("var");
            }

            alerts = null;

            string id = VariableMap.Keys.FirstOrDefault(k => k == var && VariableMap[k].Group == ExpressionVariableGroup.AlertDelta);

            if (string.IsNullOrEmpty(id))
            {
                return false;
            }

            alerts = VariableMap[id].Alerts;
            return true;
        }


        /// <summary>
        /// Accepts either delta-check group. isCv is true only for ParamDeltaCheckCV, so a
        /// ParamDeltaCheckSD match returns false.
        /// </summary>
        public static bool GetsDeltaCheck(string var, out string paramName,out bool isCv)
        {
            if (string.IsNullOrEmpty(var))
            {
                throw new ArgumentNullException("var");
            }
            paramName = string.Empty;
            isCv = false;
            string id = VariableMap.Keys.FirstOrDefault(k => k == var && (VariableMap[k].Group == ExpressionVariableGroup.ParamDeltaCheckCV
                || VariableMap[k].Group == ExpressionVariableGroup.ParamDeltaCheckSD));
            if (string.IsNullOrEmpty(id))
            {
                return false;
            }
            paramName = VariableMap[id].ParamName;
            isCv =VariableMap[id].Group == ExpressionVariableGroup.ParamDeltaCheckCV;
            return true;
        }


        /// <summary>
        /// Gives the same results as GetsAlertDelta, but through a direct key lookup. Here alerts
        /// is cleared before the argument check.
        /// </summary>
        public static bool GetsDelta(string var, out IList<AbnormalAlert> alerts)
        {
            alerts = null;
            if (string.IsNullOrEmpty(var))
            {
                throw new ArgumentNullException("var");
            }
            if (!VariableMap.ContainsKey(var))
            {
                return false;
            }
            if (VariableMap[var].Group != ExpressionVariableGroup.AlertDelta)
            {
                return false;
            }
            alerts =VariableMap[var].Alerts;
            return true;
        }

        /// <summary>
        /// Returns the parameter name only for ParamCheckResult IDs, and the empty string for
        /// unknown IDs or other groups.
        /// </summary>
        public static string GetsParamCheckResultName(string var)
        {
            if (!VariableMap.ContainsKey(var))
            {
                return string.Empty;
            }

            if (VariableMap[var].Group != ExpressionVariableGroup.ParamCheckResult)
            {
                return string.Empty;
            }
            return VariableMap[var].ParamName;
        }
        
        /// <summary>
        /// Unknown IDs map to ExpressionVariableGroup.None.
        /// </summary>
        public static ExpressionVariableGroup GetsVariableGroup(string id)
        {
            if (!VariableMap.ContainsKey(id))
            {
                return ExpressionVariableGroup.None;
            }
            return VariableMap[id].Group;
        }

        /// <summary>
        /// Returns the alerts of an AlertCheckResult ID. For any other ID it returns false and
        /// leaves alerts null.
        /// </summary>
        public static bool GetsAlertForChekResult(string checkResult,out IList<AbnormalAlert> alerts)
        {
            alerts = null;
            if(!VariableMap.ContainsKey(checkResult))
            {
                return false;
            }
            if (VariableMap[checkResult].Group != ExpressionVariableGroup.AlertCheckResult)
            {
                return false;
            }
            alerts = VariableMap[checkResult].Alerts;
            return true;
        }

        /// <summary>
        /// Gives the same result as GetsExpressionElementType.
        /// </summary>
        internal static ExpressionElementType GetsVariableExpressionType(string id)
        {
            if (!VariableMap.ContainsKey(id))
            {
                return ExpressionElementType.None;
            }
            return VariableMap[id].ExpressionElementType;
        }
        
        public static string GetsAlertVariableID(AbnormalAlert alert)
        {
            // Searches every group. When several IDs list the alert, the one returned depends on
            // the dictionary's enumeration order.
            return VariableMap.Keys.FirstOrDefault(k =>VariableMap[k].Alerts.Contains(alert));
        }
        
        /// <summary>
        /// Reverse lookup from a parameter name to its Param-group ID. It returns null when no
        /// variable matches.
        /// </summary>
        public static string GetsParamVairableID(string name)
        {
            return VariableMap.Keys.FirstOrDefault(k => VariableMap[k].Group == ExpressionVariableGroup.Param && VariableMap[k].ParamName == name);
        }

        internal static string GetsParamExistenceVariableID(string name)
        {
            return VariableMap.Keys.FirstOrDefault(k => VariableMap[k].Group == ExpressionVariableGroup.ParamExistence && VariableMap[k].ParamName == name);
        }

        internal static string GetsParamDeltaCheckExistenceVariableID(string name)
        {
            return VariableMap.Keys.FirstOrDefault(k => VariableMap[k].Group == ExpressionVariableGroup.ParamDeltaCheckExistence && VariableMap[k].ParamName == name);
        }

        /// <summary>
        /// Gives null when no ParamCheckResult variable names this parameter.
        /// </summary>
        internal static string GetsParamCheckResultVariableID(string name)
        {
            return VariableMap.Keys.FirstOrDefault(k => VariableMap[k].Group == ExpressionVariableGroup.ParamCheckResult && VariableMap[k].ParamName == name);
        }

        internal static string GetsAlertCheckResultVariableID(AbnormalAlert alert)
        {
            return VariableMap.Keys.FirstOrDefault(k => VariableMap[k].Group == ExpressionVariableGroup.AlertCheckResult && VariableMap[k].Alerts.Contains(alert));
        }
        
        internal static string GetsParamDeltaCheckVariableID(string paramName,bool issd)
        {
            // issd true selects the SD group and false selects the CV group. For example,
            // GetsParamDeltaCheckVariableID(name, false) looks only among ParamDeltaCheckCV
            // entries.
            ExpressionVariableGroup groupExpected=issd?ExpressionVariableGroup.ParamDeltaCheckSD:ExpressionVariableGroup.ParamDeltaCheckCV;
            return VariableMap.Keys.FirstOrDefault(k => VariableMap[k].Group == groupExpected && VariableMap[k].ParamName == paramName);
        }

        internal static string GetsAlertDeltaVariableID(AbnormalAlert alert)
        {
            return VariableMap.Keys.FirstOrDefault(k => VariableMap[k].Group == ExpressionVariableGroup.AlertDelta && VariableMap[k].Alerts.Contains(alert));
        }

        internal static bool GetsRuleToolVariableID(string var, out string id)
        {
            id = string.Empty;
            // Reverse lookup: finds the map key whose attribute ID equals var, so id receives a
            // field value. GetsRuleToolVar does the opposite.
            string vaID = RuleToolMap.Keys.FirstOrDefault(k => RuleToolMap[k].ID == var);
            if (string.IsNullOrEmpty(vaID))
            {
                return false;
            }
            id = vaID;
            return true;
        }

        internal static string GetsRuleToolVar(string id)
        {
            // Unknown IDs return the empty string.
            if (!RuleToolMap.ContainsKey(id))
            {
                return string.Empty;
            }
            return RuleToolMap[id].ID;
        }
    }   
    
    /// <summary>
    /// Applies only to fields and is read by CreateRuleToolMap.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class RuleToolAttribute:Attribute
    {
        private string id = string.Empty;
        public string ID
        {
            get { return id; }
            set { id = value; }
        }
    }

    /// <summary>
    /// Applies only to fields. Its named properties supply the group, parameter name, alerts and
    /// element type that CreateVariableMap stores.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class ExpressionVariableAttribute : Attribute
    {
        private ExpressionVariableGroup group;
        private string paramName = string.Empty;
        /// <summary>
        /// Defaults to an empty array, so the Alerts.Contains searches do not meet null for
        /// variables that set no alerts.
        /// </summary>
        private AbnormalAlert[] alerts=new AbnormalAlert[0];
        private ExpressionElementType expressionElementType;

        public ExpressionVariableGroup Group
        {
            get { return group; }
            set { group = value; }
        }

        public string ParamName
        {
            get { return paramName; }
            set { paramName = value; }
        }

        public AbnormalAlert[] Alerts
        {
            get { return alerts; }
            set { alerts = value; }
        }

        public ExpressionElementType ExpressionElementType
        {
            get { return expressionElementType; }
            set { expressionElementType = value; }
        }
    }
    
    public static class MarkWords
    {
        public const string LeftBracket = "(";
        public const string RightBracket = ")";

        public const string SquareRoot = "SQRT";
        public const string Log = "LOG";
        public const string Abs = "ABS";

        public const string Power = "POW";

        public const string Multiply = "*";
        public const string Divide = "/";
        public const string Add = "+";
        public const string Subtract = "-";
        public const string Lower = "<";
        public const string LowerOrEqual = "<=";
        public const string Upper = ">";
        public const string UpperOrEqual = ">=";
        public const string Equal = "==";
        public const string NotEqual = "!=";
        public const string And = "&&";
        public const string Or = "||";
        public const string Not = "!";

        public const string Contains = "Contains";
        public const string Excludes = "Excludes";

        /// <summary>
        /// Holds groups of tokens ordered by precedence, where index 0 binds tightest. Tokens in
        /// the same group share a precedence.
        /// </summary>
        private static List<string[]> markPriority = CreateMarkPriority();

        public static bool IsMark(string text)
        {
            // Uses an exact, case-sensitive match, so "sqrt" is not a mark and "!" and "!=" are
            // told apart.
            return markPriority.Any(markgroup=>markgroup.Contains(text));
        }

        public static int ComparePrior(string mark1, string mark2)
        {
            // Each precedence is the index of the group that contains the token, or -1 when no
            // group does.
            int pri1 = markPriority.FindIndex(group => group.Contains(mark1));
            int pri2 = markPriority.FindIndex(group => group.Contains(mark2));
            if (pri1 < 0 || pri2 < 0)
            {
                throw new InvalidOperationException("Not valid mark.");
            }
            // A positive result means mark1 binds tighter. For example, ComparePrior("*", "+")
            // gives 4 - 3 = 1, ComparePrior("&&", "!") gives 1 - 7 = -6, and two tokens from the
            // same group give 0.
            return pri2 - pri1;
        }

        private static List<string[]> CreateMarkPriority()
        {
            // Brackets come first, then unary functions, power, multiplicative tokens (including
            // Contains and Excludes), additive tokens, ordering comparisons, equality, and finally
            // And and Or at the same lowest level.
            return new List<string[]>(){
                new string[]{LeftBracket,RightBracket},
                new string[]{Not,SquareRoot,Log,Abs},
                new string[]{Power},
                new string[]{Multiply,Divide,Contains,Excludes},
                new string[]{Add,Subtract},
                new string[]{Lower,LowerOrEqual,Upper,UpperOrEqual},
                new string[]{Equal,NotEqual},
                new string[]{And,Or}
            };
        }
    }
}
