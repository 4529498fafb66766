/*
 * Static helpers for the rule editing screens. They turn recheck instruction keys into display
 * text, insert text at the caret of a TextBox, pull bracketed names out of an expression, and
 * validate ages and compare them by converting each to hours. They also map age-unit display
 * strings back to AgeType, and copy or compare RuleCtrModel instances. The class keeps no mutable
 * state, only constants. CopyRuleCtrModel gives the copy its own lists, so a copy can be edited
 * and then checked against its source with IsRuleContentEqual.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// Utilies methods for rule(include control) input
    /// </summary>
    public sealed class RuleInputHelper
    {
        #region Field

        /// <summary>
        /// Lower bound for IsAgeValid: a parsed age within 0.001 of this value is reported as
        /// LessThanZero rather than Valid.
        /// </summary>
        private const double MinAgeValue = 0.0 ;
        /// <summary>
        /// Upper bound for IsAgeValid: anything above 999 is Invalid, while 999 itself passes.
        /// </summary>
        private const double MaxAgeValue = 999.0 ;

        /// <summary>
        /// Separator that ArrayToDisplayStr places after every item; the trailing one is removed by
        /// Trim.
        /// </summary>
        private const string DispSepItem = " ";

        #endregion

        #region Public API
        /// <summary>
        /// Get string show for recheck instruction.
        /// </summary>
        /// <param name="instruction">Instruction.</param>
        /// <returns>string show for recheck instruction.</returns>
        public static string ToRecheckInstructionText(string instruction)
        {
            // Null or empty input returns here, before the try block, so no failure is logged for
            // it.
            if (string.IsNullOrEmpty(instruction))
            {
                return string.Empty;
            }

            // These locals are declared outside the try so the finally block can log how far the
            // lookup got.
            Dictionary<string, string> recheckInstructionIdsMap = null;
            bool containsIds = false;
            string resid = string.Empty;
            bool isSuccess = false;
            try
            {
                recheckInstructionIdsMap = DictionaryServiceOP.RecheckInstructionIdsMap;
                if (recheckInstructionIdsMap == null)
                {
                    // A normal return here still leaves isSuccess false, so the finally block logs
                    // the failure.
                    return string.Empty;
                }

                // The lookup key is the instruction string itself, matched by the dictionary's key
                // comparison.
                containsIds = recheckInstructionIdsMap.ContainsKey(instruction);
                if (!containsIds)
                {
                    // Unknown instructions give an empty string and are logged as failures by the
                    // finally block.
                    return string.Empty;
                }

                resid = recheckInstructionIdsMap[instruction];
                // The flag is set before the resource call, so an exception thrown by GetStrOrId
                // is not logged here.
                isSuccess = true;

                return ResManager.GetStrOrId(resid);
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("RuleInputHelper.ToRecheck:fail, instruction is {0}, map is {1}, containsIds is {2}, resid is {3}, isSuccess is {4}.",
                        instruction, recheckInstructionIdsMap, containsIds, resid, isSuccess);
                }
            }
        }


        /// <summary>
        /// Refresh text for rulw input.
        /// </summary>
        /// <param name="txtBox">rule input.</param>
        /// <param name="inputStr">Param or flag string.</param>
        public static void RefreshRuleText(TextBox txtBox, string inputStr)
        {
            // Both arguments are required; an empty inputStr is accepted and changes nothing but
            // the focus.
            if (txtBox == null)
            {
                throw new System.ArgumentNullException("txtBox");
            }

            if (inputStr == null)
            {
                throw new System.ArgumentNullException("inputStr");
            }

            // The caret is read before Text is replaced, so both the insertion point and the new
            // caret position follow where the user was.
            int caretPos = txtBox.SelectionStart;
            string str = txtBox.Text;
            int len;
            try
            {
                len = inputStr.Length;
                // The text changes only while the combined length stays at most 3000 characters.
                // For example, 2995 existing plus 5 inserted equals 3000 and is applied, but 2995
                // plus 6 is skipped silently.
                if (3000 >= str.Length + len)
                {
                    txtBox.Text = str.Insert(caretPos, inputStr);
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // String.Insert throws this if caretPos is past the end of the text; it is logged
                // and the text is left as it was.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);  
            }
            catch (System.ArgumentNullException ex1)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex1);  
            }

            // inputStr is already known to be non-null, so this guard only decides between 0 and
            // its length.
            int newLen = 0;
            if (!string.IsNullOrEmpty(inputStr))
            {
                newLen = inputStr.Length;
            }

            // The caret moves past the inserted text even when the length limit skipped the
            // insert. For example, caret 4 and input "[WBC]" (5 chars) give a caret of 9.
            txtBox.SelectionStart = caretPos + newLen;
            // Focus returns to the box so the user can keep typing after picking a param or flag.
            txtBox.Focus();
        }

        /// <summary>
        /// Check a string contains special chars.
        /// </summary>
        /// <param name="str">string.</param>
        /// <returns>true means a string contains special chars.</returns>
        public static bool HasSBCcaseChar(string str)
        {
            if (str == null)
            {
                throw new System.ArgumentNullException("str");
            }
            
            // Compares character count with byte count under Encoding.Default. Any character
            // taking more than one byte makes the counts differ and returns true, e.g. "ABC" is 3
            // chars and 3 bytes, so false. The result depends on which encoding Encoding.Default
            // is on the running platform.
            if (str.Length == Encoding.Default.GetByteCount(str))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Get [eles'name]
        /// </summary>
        /// <param name="exp">expresion.</param>
        /// <returns>The ele array.</returns>
        public static string[] ExtractBractContent(string exp)
        {
            // Null or empty input gives null, while non-empty input with no brackets gives an
            // empty array.
            if (string.IsNullOrEmpty(exp))
            {
                return null;
            }

            // The stack only tracks nesting depth; its contents are never read.
            Stack<char> bracketStack = new Stack<char>() ;
            List<string> lst = new List<string>() ;
            bracketStack.Clear();
            lst.Clear();
            int start = -1 ;
            for (int idx = 0; idx < exp.Length; ++idx)
            {
                // Each '[' starts its own scan to the matching ']', and the outer loop still
                // visits the inner brackets, so nested names appear as separate entries. For
                // "[A[B]]C[D]" the result is {"A[B]", "B", "D"}.
                if ('[' == exp[idx])
                {
                    bracketStack.Push(exp[idx]);
                    start = idx + 1;
                    for (int idx1 = idx + 1; idx1 < exp.Length; ++idx1)
                    {
                        if ('[' == exp[idx1])
                        {
                            bracketStack.Push(exp[idx1]);
                        }
                        else if (']' == exp[idx1])
                        {
                            // The stack always holds at least one '[' here, since the scan breaks
                            // as soon as depth returns to zero.
                            bracketStack.Pop();

                            // Depth zero marks the matching bracket. A '[' that is never closed
                            // adds nothing.
                            if (0 == bracketStack.Count && start < exp.Length)
                            {
                                lst.Add(exp.Substring(start, idx1 - start));
                                break;
                            }
                        }
                    }
                    // Cleared so an unclosed scan does not carry depth into the next '['.
                    bracketStack.Clear();
                }
            }
            return lst.ToArray();
        }

        /// <summary>
        /// Compare age.
        /// </summary>
        /// <param name="ageSrc">source age.</param>
        /// <param name="ageTypeSrc">source age type.</param>
        /// <param name="ageDes">des age.</param>
        /// <param name="agetTypeDes">des age type.</param>
        /// <returns>Compare result of source age to des age.</returns>
        public static CompareResultType Compare(double ageSrc, AgeType ageTypeSrc, double ageDes, AgeType agetTypeDes)
        {
            CompareResultType result = CompareResultType.Equal;
            
            // Both ages are converted to hours first, so different units can be compared.
            double ageSrcHour = GetHours(ageSrc, ageTypeSrc);
            double ageDesHour = GetHours(ageDes, agetTypeDes);
            // Differences under 0.001 hour count as equal. For example, 1 Year (8760 h) and 12
            // Month (8640 + 120 = 8760 h) compare as Equal.
            if (Math.Abs(ageSrcHour - ageDesHour) < 0.001)
            {
                result = CompareResultType.Equal;
            }
            else if (ageSrcHour < ageDesHour)
            {
                result = CompareResultType.Less;
            }
            else if (ageSrcHour > ageDesHour)
            {
                result = CompareResultType.Bigger;
            }

            return result;
        }

        /// <summary>
        /// Get age hour.
        /// </summary>
        /// <param name="age">age num.</param>
        /// <param name="at">age type.</param>
        /// <returns>age nums to hours.</returns>
        public static double GetHours(double age, AgeType at)
        {
            double ageHours = 0.0;
            //// Count by 30 days per month.
            switch (at)
            {
                case AgeType.Year:  // year.
                    // A year is counted as 365 days, i.e. 8760 hours per year.
                    ageHours = age * 365 * 24;
                    break;
                // Worked example: 14 months gives 14 × 720 = 10080, plus (14 / 12 = 1) × 120 =
                // 10200 hours. The int cast truncates, so 11.9 months adds no extra days.
                case AgeType.Month:  // month.
                    // 30 days compare as extra five days each year.
                    ageHours = age * 30 * 24 + ((int)age / 12) * 5 * 24;

                    break;
                case AgeType.Week:  // week.
                    // 168 hours per week.
                    ageHours = age * 24 * 7;
                    break;
                case AgeType.Day:  // day.
                    ageHours = age * 24;
                    break;
                case AgeType.Hour:  // hour.
                    // Hours pass through unchanged; any AgeType not listed in this switch leaves
                    // ageHours at 0.
                    ageHours = age;
                    break;
            }

            return ageHours;
        }

        /// <summary>
        /// Check the string is correct age or not.
        /// </summary>
        /// <param name="age">The age.</param>
        /// <returns>True means correct age. Correct age is num > 0 and less than 999.</returns>
        public static AgeValidResult IsAgeValid(string age)
        {
            if (age == null)
            {
                // Null throws, but an empty string is treated as Valid by the next check.
                throw new System.ArgumentNullException("age");
            }
            
            if (string.IsNullOrEmpty(age))
            {
                return AgeValidResult.Valid;
            }

            double dt = 0.0 ;
            // TryParse uses the current culture, so the decimal separator follows the user's
            // locale.
            if (!double.TryParse(age, out dt))
            {
                return AgeValidResult.Invalid;
            }

            // Zero and values within 0.001 of it, including tiny negatives such as -0.0005, give
            // LessThanZero instead of Invalid.
            if (Math.Abs(dt - MinAgeValue) <= 0.001)
            {
                return AgeValidResult.LessThanZero;
            }

            // Other negatives and values above 999 are Invalid. For example, -5 → Invalid, 999 →
            // Valid, 999.5 → Invalid.
            if (0 > dt || MaxAgeValue < dt)
            {
                return AgeValidResult.Invalid;
            }

            return AgeValidResult.Valid;
        }

        /// <summary>
        /// Convert string in age list to AgeType.
        /// </summary>
        /// <param name="view">view string.</param>
        /// <returns>AgeType</returns>
        public static AgeType ConvertStrToAgeType(string view)
        {
            // default(AgeType), the enum's zero value, is returned when the view string matches no
            // unit.
            AgeType at = default(AgeType);
            // Get ID for view.
            Dictionary<string, string> value2KeyMap = new Dictionary<string, string>();
            // Maps are rebuilt on every call from the current resource strings, so matching
            // follows the active language. Add throws ArgumentException if two unit names resolve
            // to the same string.
            value2KeyMap.Add(ResManager.GetString(ResID.IDS_SAMPLE_INFO_AGE_UNIT_YEAR), ResID.IDS_SAMPLE_INFO_AGE_UNIT_YEAR);
            value2KeyMap.Add(ResManager.GetString(ResID.IDS_SAMPLE_INFO_AGE_UNIT_MONTH), ResID.IDS_SAMPLE_INFO_AGE_UNIT_MONTH);
            value2KeyMap.Add(ResManager.GetString(ResID.IDS_SAMPLE_INFO_AGE_UNIT_WEEK), ResID.IDS_SAMPLE_INFO_AGE_UNIT_WEEK);
            value2KeyMap.Add(ResManager.GetString(ResID.IDS_SAMPLE_INFO_AGE_UNIT_DAY), ResID.IDS_SAMPLE_INFO_AGE_UNIT_DAY);
            value2KeyMap.Add(ResManager.GetString(ResID.IDS_SAMPLE_INFO_AGE_UNIT_HOUR), ResID.IDS_SAMPLE_INFO_AGE_UNIT_HOUR);

            Dictionary<string, AgeType> key2AgeTypeMap = new Dictionary<string, AgeType>();
            key2AgeTypeMap.Add(ResID.IDS_SAMPLE_INFO_AGE_UNIT_YEAR, AgeType.Year);
            key2AgeTypeMap.Add(ResID.IDS_SAMPLE_INFO_AGE_UNIT_MONTH, AgeType.Month);
            key2AgeTypeMap.Add(ResID.IDS_SAMPLE_INFO_AGE_UNIT_WEEK, AgeType.Week);
            key2AgeTypeMap.Add(ResID.IDS_SAMPLE_INFO_AGE_UNIT_DAY, AgeType.Day);
            key2AgeTypeMap.Add(ResID.IDS_SAMPLE_INFO_AGE_UNIT_HOUR, AgeType.Hour);

            // Lookup is an exact, case-sensitive match against the displayed unit name.
            if (value2KeyMap.ContainsKey(view))
            {
                string key = value2KeyMap[view];
                if (key2AgeTypeMap.ContainsKey(key))
                {
                    at = key2AgeTypeMap[key];
                }
            }

            return at;
        }

        /// <summary>
        /// Copy a rule config model.
        /// </summary>
        /// <param name="src">Source rule config model.</param>
        /// <returns>Destination rule config model.</returns>
        public static RuleCtrModel CopyRuleCtrModel(RuleCtrModel src)
        {
            if (null == src)
            {
                throw new System.ArgumentNullException("src");
            }

            // Every field the method handles is overwritten below, so only what
            // CreateEmptyRuleCtrModel sets on other members is kept from the empty model.
            RuleCtrModel des = ServiceClientsExtension.CreateEmptyRuleCtrModel();

            // The delta-check list is run through CompareHelper's JSON list conversion instead of
            // being assigned, so des receives a list built from it. src.DeltaCheckExpression must
            // be non-null because ToArray is called on it.
            des.DeltaCheckExpression = CompareHelper.GetListFromJsonList<ParamDeltaCheckModel>(
                CompareHelper.GetJsonListFromArray(src.DeltaCheckExpression.ToArray()));

            // Value and string fields are assigned directly.
            des.Enable = src.Enable;
            des.FirstTimeHit = src.FirstTimeHit;
            des.Msg = src.Msg;
            des.Name = src.Name;
            des.RecheckInstruction = src.RecheckInstruction;
            des.PassRate = src.PassRate;
            des.UsedRate = src.UsedRate;

            // Exclude
            des.Exclude = CopyExcludeCondition(src.Exclude);

            // Flag
            des.IgnoreFlag = new List<Quavito.Hematology.CommonTypes.AbnormalAlert>(src.IgnoreFlag.Count);
            // A new list is used so that editing the copy's list does not change the source's
            // list.
            des.IgnoreFlag.AddRange(src.IgnoreFlag);

            // Param
            des.IgnoreParamRange = new List<string>(src.IgnoreParamRange.Count);
            // src.IgnoreParamRange must be non-null; des gets its own list holding the same
            // strings.
            des.IgnoreParamRange.AddRange(src.IgnoreParamRange);

            // Include
            des.Include = CopyIncludeCondition(src.Include);

            // Expressions and logical relations are assigned directly, the same way as the header
            // fields.
            des.InnerFlagExpression = src.InnerFlagExpression ;
            des.InnerParameterExpression = src.InnerParameterExpression;
            des.LogicalRelation1 = src.LogicalRelation1;
            des.LogicalRelation2 = src.LogicalRelation2;
            return des;
        }

        /// <summary>
        /// Check the content of two rule config model.
        /// </summary>
        /// <param name="src">Source rule config model.</param>
        /// <param name="des">Destination rule config model.</param>
        /// <returns>True means the content is equal.</returns>
        public static bool IsRuleContentEqual(RuleCtrModel src, RuleCtrModel des)
        {
            // Checks are chained with &&, so the remaining comparisons are skipped after the first
            // mismatch. src, des and their Include and Exclude objects must be non-null. PassRate
            // and UsedRate are not compared, so models that differ only in those count as equal.
            bool bRes = true; 
            
            // Header
            bRes = bRes && (src.Enable == des.Enable);
            bRes = bRes && (src.FirstTimeHit == des.FirstTimeHit);
            bRes = bRes && (src.Name == des.Name);
            bRes = bRes && (src.Msg == des.Msg);
            bRes = bRes && (src.RecheckInstruction == des.RecheckInstruction);
            
            // Param
            bRes = bRes && CollectionAdditory.UniqueCollectionEquals(src.IgnoreParamRange, des.IgnoreParamRange);

            // Flag
            bRes = bRes && CollectionAdditory.UniqueCollectionEquals(GetAlertsIds(src.IgnoreFlag), GetAlertsIds(des.IgnoreFlag));

            // Include
            bRes = bRes && (src.Include.Gender == des.Include.Gender) ;
            // Include compares gender, both age limits with their units, and Visit, which Exclude
            // does not have.
            bRes = bRes && (src.Include.AgeLowerLimit == des.Include.AgeLowerLimit);
            bRes = bRes && (src.Include.AgeLowerLimitUnit == des.Include.AgeLowerLimitUnit);
            bRes = bRes && (src.Include.AgeUpperLimit == des.Include.AgeUpperLimit);
            bRes = bRes && (src.Include.AgeUpperLimitUnit == des.Include.AgeUpperLimitUnit);
            bRes = bRes && (src.Include.Visit == des.Include.Visit);
            bRes = bRes && (src.Include.DiagnosisInfo == des.Include.DiagnosisInfo);
            bRes = bRes && (src.Include.PatientArea == des.Include.PatientArea);
            bRes = bRes && (src.Include.PatientType == des.Include.PatientType);
            bRes = bRes && (src.Include.Remarks == des.Include.Remarks);
            bRes = bRes && CollectionAdditory.UniqueCollectionEquals(src.Include.Depts, des.Include.Depts);
            bRes = bRes && (src.Include.SpecimenType == des.Include.SpecimenType);
            bRes = bRes && (src.Include.SampleIdLower == des.Include.SampleIdLower);
            bRes = bRes && (src.Include.SampleIdUpper == des.Include.SampleIdUpper);
            bRes = bRes && (src.Include.RackIdLower == des.Include.RackIdLower);
            bRes = bRes && (src.Include.RackIdUpper == des.Include.RackIdUpper);

            // Exclude
            bRes = bRes && (src.Exclude.DiagnosisInfo == des.Exclude.DiagnosisInfo);
            bRes = bRes && (src.Exclude.PatientArea == des.Exclude.PatientArea);
            bRes = bRes && (src.Exclude.PatientType == des.Exclude.PatientType);
            bRes = bRes && (src.Exclude.Remarks == des.Exclude.Remarks);
            bRes = bRes && CollectionAdditory.UniqueCollectionEquals(src.Exclude.Depts, des.Exclude.Depts);
            bRes = bRes && (src.Exclude.SpecimenType == des.Exclude.SpecimenType);
            bRes = bRes && (src.Exclude.SampleIdLower == des.Exclude.SampleIdLower);
            bRes = bRes && (src.Exclude.SampleIdUpper == des.Exclude.SampleIdUpper);
            bRes = bRes && (src.Exclude.RackIdLower == des.Exclude.RackIdLower);
            bRes = bRes && (src.Exclude.RackIdUpper == des.Exclude.RackIdUpper);
            // Expressions are compared as raw strings. After these, the delta-check lists are
            // compared through CompareHelper.HasChange on their JSON lists and count as equal when
            // no change is reported.
            bRes = bRes && (src.InnerParameterExpression == des.InnerParameterExpression);
            bRes = bRes && (src.InnerFlagExpression == des.InnerFlagExpression);
            bRes = bRes && (src.LogicalRelation1 == des.LogicalRelation1);
            bRes = bRes && (src.LogicalRelation2 == des.LogicalRelation2);

            // Delta check
            bRes = bRes && !CompareHelper.HasChange(CompareHelper.GetJsonListFromArray(src.DeltaCheckExpression.ToArray()), CompareHelper.GetJsonListFromArray(des.DeltaCheckExpression.ToArray()), false);

            return bRes;
        }

        /// <summary>
        /// Convert array to string.
        /// </summary>
        /// <param name="lst">array to show.</param>
        /// <returns>string.</returns>
        public static string ArrayToDisplayStr(string[] lst)
        {
            if (null == lst)
            {
                return string.Empty;
            }
            
            // ArrayLstToStrs already trims. For example, {"A","B"} becomes "A B ", which Trim
            // turns into "A B". Leading or trailing spaces in the first or last item are also
            // removed.
            return ArrayLstToStrs(lst, DispSepItem).Trim();
        }

        /// <summary>
        /// Convert double to formated rate.
        /// </summary>
        /// <param name="data">Double data.</param>
        /// <returns>format data + '%'</returns>
        public static string FormatRate(double data)
        {
            // "F1" keeps one decimal and uses the current culture's separator, e.g. 12.34 →
            // "12.3%" or "12,3%".
            return data.ToString("F1", CultureInfo.CurrentCulture) + "%";
        }
        #endregion

        #region Private API
        /// <summary>
        /// Get colleciton of flags by index.
        /// </summary>
        /// <param name="alerts">alerts value.</param>
        /// <returns>alert id list.</returns>
        private static List<string> GetAlertsIds(List<Quavito.Hematology.CommonTypes.AbnormalAlert> alerts)
        {
            // Every alert must be a key of AlertIdsMap, or the indexer throws
            // KeyNotFoundException. alerts itself must be non-null.
            List<string> flagIdss = new List<string>();
            foreach (AbnormalAlert alert in alerts)
            {
                // Duplicate alerts, or alerts sharing one id, contribute that id only once, so
                // repeats do not affect the comparison.
                if (!flagIdss.Contains(DictionaryServiceOP.AlertIdsMap[alert]))
                {
                    flagIdss.Add(DictionaryServiceOP.AlertIdsMap[alert]);
                }
            }

            return flagIdss;
        }

        /// <summary>
        /// Convert string array to string.
        /// </summary>
        /// <param name="lst">string array.</param>
        /// <param name="item">dilimiter.</param>
        /// <returns>formatted string.</returns>
        private static string ArrayLstToStrs(string[] lst, string item)
        {
            if (null == lst)
            {
                return string.Empty;
            }

            // Each item is followed by the delimiter; the final Trim removes the trailing one when
            // it is whitespace.
            StringBuilder formatStr = new StringBuilder();
            foreach (string str in lst)
            {
                formatStr.Append(str);
                formatStr.Append(item);
            }

            return formatStr.ToString().Trim();
        }

        /// <summary>
        /// Copy exclude condition.
        /// </summary>
        /// <param name="src">Source exclude condition.</param>
        /// <returns>Destination exclude condition.</returns>
        private static ExcludeCondition CopyExcludeCondition(ExcludeCondition src)
        {
            ExcludeCondition des = new ExcludeCondition();

            // src.Depts must be non-null. A new list is used so the copy does not share the
            // source's Depts list.
            des.Depts = new List<string>(src.Depts.Count);
            des.Depts.AddRange(src.Depts);
            // The remaining fields are copied by plain assignment; ExcludeCondition carries no
            // gender, age or visit fields.
            des.DiagnosisInfo = src.DiagnosisInfo;
            des.PatientArea = src.PatientArea;
            des.PatientType = src.PatientType;
            des.Remarks = src.Remarks;
            des.SpecimenType = src.SpecimenType;
            des.SampleIdLower = src.SampleIdLower;
            des.SampleIdUpper = src.SampleIdUpper;
            des.RackIdLower = src.RackIdLower;
            des.RackIdUpper = src.RackIdUpper;

            return des;
        }

        /// <summary>
        /// Copy include condition.
        /// </summary>
        /// <param name="src">Source include condition.</param>
        /// <returns>Destination include condition.</returns>
        private static IncludeCondition CopyIncludeCondition(IncludeCondition src)
        {
            IncludeCondition des = new IncludeCondition();

            // src.Depts must be non-null. A new list is used so the copy does not share the
            // source's Depts list.
            des.Depts = new List<string>(src.Depts.Count);
            des.Depts.AddRange(src.Depts);
            // Same copy as for the exclude condition, plus gender, age limits with units, and
            // Visit.
            des.DiagnosisInfo = src.DiagnosisInfo;
            des.PatientArea = src.PatientArea;
            des.PatientType = src.PatientType;
            des.Remarks = src.Remarks;
            des.SpecimenType = src.SpecimenType;
            des.Gender = src.Gender;
            des.AgeLowerLimit = src.AgeLowerLimit;
            des.AgeLowerLimitUnit = src.AgeLowerLimitUnit;
            des.AgeUpperLimit = src.AgeUpperLimit;
            des.AgeUpperLimitUnit = src.AgeUpperLimitUnit;
            des.Visit = src.Visit;
            des.SampleIdLower = src.SampleIdLower;
            des.SampleIdUpper = src.SampleIdUpper;
            des.RackIdLower = src.RackIdLower;
            des.RackIdUpper = src.RackIdUpper;

            return des;
        }
        #endregion
    }
}
