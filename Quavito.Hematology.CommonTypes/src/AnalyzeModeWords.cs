/*
 * Defines each analyze mode as a string constant whose attributes give its group, display resource
 * id, covered sub-modes, equivalence class and count channels, and offers the operations on
 * combined mode strings such as "CD+CRP". The static constructor reads the attributes once into
 * dictionaries that every lookup uses, fixes the group display order and registers one auto-rerun
 * rule per group. Combined strings are split on "+", filtered by group, merged and joined again,
 * while the sub-mode and equivalence tests work only on single modes. Those tests drive
 * PromptModes, GetUnfinishedModes and CanAutoRerun.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Provide words of analyze mode such as "CDR".
    /// </summary>
    public class AnalyzeModeWords
    {
        /// <summary>
        /// Per-group rule that decides whether rerunMode may run again automatically, given the
        /// modes already analyzed; CanAutoRerun picks one by the group of the rerun mode.
        /// </summary>
        internal delegate bool CanAutoRerunJudger(IEnumerable<string> analyzedModes, string rerunMode, SampleAnalyzeSpecification specification);

        /// <summary>
        /// Equivalence class names stored in EquivalentModeClass; IsEquivalent treats two different
        /// modes as interchangeable only when both carry the same non-empty class, e.g. A1C_S and
        /// A1C_E, or SAA and SAAD.
        /// </summary>
        const string A1CClass = "A1CClass";
        const string SAAClass = "SAAClass";
        /// <summary>
        /// Joins single modes into one combined string; SplitMode splits on its first character
        /// only, and IsComplexMode treats any string containing it as combined.
        /// </summary>
        const string seperator = "+";

        /// <summary>
        /// 血常规(WBC、RBC、PLT)
        /// </summary>  
        [CountChannel(new CountChannelType[] { CountChannelType.Default })]   
        [AnalyzeMode(AnalyzeModeGroup.BloodRoutine, "IDS_ANL_CBC", ConcernCustomSampleTab = true)]
        [NativeCommportConvertAnalyzeMode("C")]
        public const string C = "C";

        /// <summary>
        /// 血常规分群(WBC、RBC、PLT)
        /// </summary> 
        [NativeCommportConvertAnalyzeMode("CD")]
        [CountChannel(new CountChannelType[] { CountChannelType.Default })]
        [AnalyzeMode(AnalyzeModeGroup.BloodRoutine, "IDS_ANL_DIFF", ConcernCustomSampleTab = true, SubModes = new string[] { "C" })]
        public const string CD = "CD";

        /// <summary>
        /// 血常规网织红(WBC、RBC、PLT、NRBC%、NRBC#)
        /// </summary> 
        [CountChannel(new CountChannelType[] { CountChannelType.Default })]
        [NativeCommportConvertAnalyzeMode("CR")]
        [AnalyzeMode(AnalyzeModeGroup.BloodRoutine, "IDS_ANL_CR", ConcernCustomSampleTab = true, SubModes = new string[] { "C", "R" })]
        public const string CR = "CR";

        /// <summary>
        /// 血常规网织红8倍PLT(WBC、RBC、PLT)
        /// </summary> 
        [CountChannel(new CountChannelType[] { CountChannelType.Default })]
        [NativeCommportConvertAnalyzeMode("CR8X")]
        [AnalyzeMode(AnalyzeModeGroup.BloodRoutine, "IDS_ANL_CR_PLT_8X", ConcernCustomSampleTab = true, SubModes = new string[] { "C", "R", "CR", "CN" })]
        public const string CR8X = "CR8X";

        /// <summary>
        /// 血常规掐头去尾(WBC、RBC、PLT)
        /// </summary> 
        [AnalyzeMode(AnalyzeModeGroup.BloodRoutine, "IDS_ANL_CN", ConcernCustomSampleTab = true, SubModes = new string[] { "C" })]
        [NativeCommportConvertAnalyzeMode("CN")]
        [CountChannel(new CountChannelType[] { CountChannelType.Default })]  
        public const string CN = "CN";

        /// <summary>
        /// 血常规分群网织红(WBC、RBC、PLT、NRBC%、NRBC#)
        /// </summary> 
        [CountChannel(new CountChannelType[] { CountChannelType.Default })]
        [AnalyzeMode(AnalyzeModeGroup.BloodRoutine, "IDS_ANL_CDR", ConcernCustomSampleTab = true, SubModes = new string[] { "C", "R", "CD", "CR" })]
        [NativeCommportConvertAnalyzeMode("CDR")]
        public const string CDR = "CDR";

        /// <summary>
        /// 血常规分群网织红8倍PLT(WBC、RBC、PLT)
        /// </summary> 
        [NativeCommportConvertAnalyzeMode("CDR8X")]
        [CountChannel(new CountChannelType[] { CountChannelType.Default })]
        [AnalyzeMode(AnalyzeModeGroup.BloodRoutine, "IDS_ANL_CDR_PLT_8X", ConcernCustomSampleTab = true, SubModes = new string[] { "C", "CD", "CR", "CR8X", "CN", "CDR", "CDN", "CDNR", "R" })]
        public const string CDR8X = "CDR8X";

        /// <summary>
        /// 血常规分群掐头去尾(WBC、RBC、PLT)
        /// </summary> 
        [AnalyzeMode(AnalyzeModeGroup.BloodRoutine, "IDS_ANL_CDN", ConcernCustomSampleTab = true, SubModes = new string[] { "C", "CD", "CN" })]
        [NativeCommportConvertAnalyzeMode("CDN")]
        [CountChannel(new CountChannelType[] { CountChannelType.Default })]
        public const string CDN = "CDN";

        /// <summary>
        /// 血常规分群掐头去尾网织红(WBC、RBC、PLT、NRBC%、NRBC#)
        /// </summary> 
        [NativeCommportConvertAnalyzeMode("CDNR")]
        [CountChannel(new CountChannelType[] { CountChannelType.Default })]
        [AnalyzeMode(AnalyzeModeGroup.BloodRoutine, "IDS_ANL_CDRN", ConcernCustomSampleTab = true, SubModes = new string[] { "C", "R", "CD", "CR", "CN", "CDR", "CDN" })]
        public const string CDNR = "CDNR";

        /// <summary>
        /// 网织红(RET-Hb、RET、IRF)
        /// </summary> 
        [NativeCommportConvertAnalyzeMode("R")]
        [AnalyzeMode(AnalyzeModeGroup.BloodRoutine, "IDS_ANL_RET", ConcernCustomSampleTab = true)]
        [CountChannel(new CountChannelType[] { CountChannelType.Default })]
        public const string R = "R";

        /// <summary>
        /// CRP
        /// </summary> 
        [CountChannel(new CountChannelType[] { CountChannelType.Crp1, CountChannelType.Crp2, CountChannelType.Crp3, CountChannelType.Crp4 })]
        [NativeCommportConvertAnalyzeMode("CRP")]
        [AnalyzeMode(AnalyzeModeGroup.Crp, "IDS_SAMPLE_TEST_ITEM_CRP", ConcernCustomSampleTab = true)]
        public const string CRP = "CRP";

        /// <summary>
        /// 涂片
        /// </summary> 
        [NativeCommportConvertAnalyzeMode("SM")]
        [CountChannel(new CountChannelType[] { CountChannelType.Default })]
        [AnalyzeMode(AnalyzeModeGroup.Smear, "IDS_STATE_SMEARING", ConcernCustomSampleTab = false)]
        public const string SM = "SM";

        /// <summary>
        /// SM 自动涂片
        /// </summary> 
        [CountChannel(new CountChannelType[] { CountChannelType.Default })]
        [NativeCommportConvertAnalyzeMode("SMST")]
        [AnalyzeMode(AnalyzeModeGroup.Smear, "IDS_STATE_SMEARING", ConcernCustomSampleTab = true)]
        public const string SMST = "SMST";

        /// <summary>
        /// 糖化血色素
        /// </summary> 
        [NativeCommportConvertAnalyzeMode("A1C")]
        [AnalyzeMode(AnalyzeModeGroup.A1c, "IDS_A1C_MODE_A1C", ConcernCustomSampleTab = false, EquivalentModeClass = A1CClass)]
        [CountChannel(new CountChannelType[] { CountChannelType.Default })]
        public const string A1C = "A1C";

        /// <summary>
        /// 糖化血色素-标准模式(raw)
        /// </summary> 
        [AnalyzeMode(AnalyzeModeGroup.A1c, "IDS_A1C_MODE_STANDARD", ConcernCustomSampleTab = true, SubModes = new string[] { "A1C" }, EquivalentModeClass = A1CClass)]
        [NativeCommportConvertAnalyzeMode("A1C_S")]
        [CountChannel(new CountChannelType[] { CountChannelType.Default })]
        public const string A1CS = "A1C_S";

        /// <summary>
        /// 糖化血色素-扩展模式(F)
        /// </summary> 
        [AnalyzeMode(AnalyzeModeGroup.A1c, "IDS_A1C_MODE_EXTEND", ConcernCustomSampleTab = true, SubModes = new string[] { "A1C" }, EquivalentModeClass = A1CClass)]
        [NativeCommportConvertAnalyzeMode("A1C_E")]
        [CountChannel(new CountChannelType[] { CountChannelType.Default })]
        public const string A1CE = "A1C_E";

        /// <summary>
        /// 糖化血色素-变异型
        /// </summary> 
        [AnalyzeMode(AnalyzeModeGroup.A1c, "IDS_A1C_MODE_VARIANT", ConcernCustomSampleTab = false, SubModes = new string[] { "A1C" }, EquivalentModeClass = A1CClass)]
        [CountChannel(new CountChannelType[] { CountChannelType.Default })]
        [NativeCommportConvertAnalyzeMode("A1C_V")]
        public const string A1CV = "A1C_V";

        /// <summary>
        /// 推片
        /// </summary> 
        [AnalyzeMode(AnalyzeModeGroup.Scanning, "IDS_HEMA_SCANNING", ConcernCustomSampleTab = true)]
        public const string HemaC = "HemaC";

        /// <summary>
        /// 镜检:WBC
        /// </summary>
        [AnalyzeMode(AnalyzeModeGroup.Scanning, "IDS_CV_MODE_WBC", ConcernCustomSampleTab = false)]
        public const string CVWBC = "CVWBC";

        /// <summary>
        /// 镜检:RBC
        /// </summary>
        [AnalyzeMode(AnalyzeModeGroup.Scanning, "IDS_CV_MODE_RBC", ConcernCustomSampleTab = false)]
        public const string CVRBC = "CVRBC";

        /// <summary>
        /// 镜检:PLT
        /// </summary>
        [AnalyzeMode(AnalyzeModeGroup.Scanning, "IDS_CV_MODE_PLT", ConcernCustomSampleTab = false)]
        public const string CVPLT = "CVPLT";

        /// <summary>
        /// SAA
        /// </summary>
        [AnalyzeMode(AnalyzeModeGroup.Saa, "IDS_ANL_SAA", ConcernCustomSampleTab = true, EquivalentModeClass = SAAClass)]
        [CountChannel(new CountChannelType[] { CountChannelType.Saa1, CountChannelType.Saa2 })]
        [NativeCommportConvertAnalyzeMode("SAA")]
        public const string SAA = "SAA";

        /// <summary>
        /// SAAdouble
        /// </summary>
        [CountChannel(new CountChannelType[] { CountChannelType.Saa1, CountChannelType.Saa2 })]
        [NativeCommportConvertAnalyzeMode("SAAD")]
        [AnalyzeMode(AnalyzeModeGroup.Saa, "IDS_ANL_SAAD", ConcernCustomSampleTab = true, SubModes = new string[] { "SAA" }, EquivalentModeClass = SAAClass)]
        public const string SAAD = "SAAD";

        /// <summary>
        /// AnalyzeMode metadata for the mode constants, filled once in the static constructor; the
        /// lookups below index it by mode string and check ContainsKey first, so an unknown or
        /// combined string yields empty, false or AnalyzeModeGroup.None.
        /// </summary>
        static Dictionary<string, AnalyzeModeAttribute> attributes;
        static Dictionary<string, CountChannelAttribute> countChannelMap; 

        /// <summary>
        /// Every group except None, in the order Enum.GetValues returns them; PromptModes walks
        /// groups in this order, while Sort and the text methods use groupSorts.
        /// </summary>
        static readonly AnalyzeModeGroup[] allGroups = Enum.GetValues(typeof(AnalyzeModeGroup)).Cast<AnalyzeModeGroup>().Except(new AnalyzeModeGroup[] { AnalyzeModeGroup.None }).ToArray();
        /// <summary>
        /// Display order for groups; Sort and GetGroupAnalyzeModeText iterate only this array, so
        /// modes of a group missing from it would be dropped from their output.
        /// </summary>
        static AnalyzeModeGroup[] groupSorts;
        static Dictionary<AnalyzeModeGroup, CanAutoRerunJudger> autoRerunJudgers;
        static Dictionary<string, AnalyzeModeGroup> analyzeModeToGroupDict;

        static AnalyzeModeWords()
        {
            // Both dictionaries must be filled before the group map at the end of the constructor
            // is built, because GetAnalyzeModeToGroupDict reads attributes.
            attributes = ReflectionHelper.ReadStaticAttributes<string, AnalyzeModeAttribute>(typeof(AnalyzeModeWords));
            countChannelMap = ReflectionHelper.ReadStaticAttributes<string, CountChannelAttribute>(typeof(AnalyzeModeWords));

            groupSorts = new AnalyzeModeGroup[] { AnalyzeModeGroup.BloodRoutine, 
                AnalyzeModeGroup.Crp, AnalyzeModeGroup.Saa, AnalyzeModeGroup.Smear, 
                AnalyzeModeGroup.A1c, AnalyzeModeGroup.Scanning };

            // Scanning modes are never rerun automatically; a group without an entry here, such as
            // None, makes CanAutoRerun return false.
            autoRerunJudgers = CollectionAdditory.CreateDictionary<AnalyzeModeGroup, CanAutoRerunJudger>(
                AnalyzeModeGroup.BloodRoutine, new CanAutoRerunJudger(CanAutoRerunBloodRoutine),
                AnalyzeModeGroup.Crp, new CanAutoRerunJudger(CanAutoRerunCrp),
                AnalyzeModeGroup.Smear, new CanAutoRerunJudger(CanAutoRerunSmear),
                AnalyzeModeGroup.A1c, new CanAutoRerunJudger(CanAutoRerunA1C),
                AnalyzeModeGroup.Scanning, new CanAutoRerunJudger((analyzedModes, rerunMode, specification) => { return false; }),
                AnalyzeModeGroup.Saa, new CanAutoRerunJudger(CanAutoRerunSaa)
                );
            // Cached mode-to-group map shared by Sort(List) and AnalyzeModeToGroupDict.
            analyzeModeToGroupDict = GetAnalyzeModeToGroupDict();
        }

        #region AnalyzeMode Attributes

        public static IList<string> AllModes
        {
            get
            {
                // Returns a new array of the keys on each read; its order is the dictionary's
                // enumeration order, which decides the first result PromptMode picks.
                return attributes.Keys.ToArray();
            }
        }

        public static IList<AnalyzeModeGroup> AllGroups
        {
            get
            {
                return allGroups;
            }
        }

        #endregion

        internal static Dictionary<AnalyzeModeGroup, CanAutoRerunJudger> AutoRerunJudgers
        {
            get
            {
                return autoRerunJudgers;
            }
        }

        /// <summary>
        /// Returns the shared cached dictionary itself, not a copy.
        /// </summary>
        public static Dictionary<string, AnalyzeModeGroup> AnalyzeModeToGroupDict
        {
            get
            {
                return analyzeModeToGroupDict;
            }
        }

        public static Dictionary<string, CountChannelType[]> AnalyseModeCountChannelMap
        {
            get
            {
                // Built fresh on each read from the count channel attributes.
                return countChannelMap.ToDictionary(p => p.Key, p => p.Value.CountChannels);
            }
        }

        /// <summary>
        /// Maps each mode in attributes to its group; the constructor caches one result, and each
        /// further call builds a new dictionary.
        /// </summary>
        public static Dictionary<string, AnalyzeModeGroup> GetAnalyzeModeToGroupDict()
        {
            Dictionary<string, AnalyzeModeGroup> dict = new Dictionary<string, AnalyzeModeGroup>();
            foreach (var pair in attributes)
            {
                dict.Add(pair.Key, pair.Value.Group);
            }

            return dict;
        }

        /// <summary>
        /// Sort drops unknown parts and orders the rest by group, then each part becomes its
        /// resource text and the texts are joined with the localized plus-key text; e.g. "CRP+CD"
        /// gives the CD text, the plus text, then the CRP text.
        /// </summary>
        public static string GetText(string mode)
        {
            var seperatorText = ResManager.GetStrOrId("IDS_KEYBOARD_KEY_NUMPAD_ADD");
            mode = Sort(mode);

            var modes = SplitMode(mode).Select(m => ResManager.GetStrOrId(GetIds(m))).ToArray();

            return String.Join(seperatorText, modes);
        }

        public static List<string> GetGroupAnalyzeModeText(string mode)
        {
            var modeTexts = new List<string>();
            if (String.IsNullOrEmpty(mode))
            {
                return modeTexts;
            }

            var texts = new List<string>();

            // Yields one text per group that has modes, in groupSorts order; e.g. "SM+CD+C" gives
            // two entries, the first built from "CD+C", the second from "SM".
            foreach (var group in groupSorts)
            {
                var modePart = GetMode(mode, group);
                if (!String.IsNullOrEmpty(modePart))
                {
                    texts.Add(GetText(modePart));
                }
            }
            return texts;
        }

        /// <summary>
        /// Unknown modes, combined strings included, give an empty id.
        /// </summary>
        public static string GetIds(string mode)
        {
            if (!attributes.ContainsKey(mode))
            {
                return String.Empty;
            }

            return attributes[mode].Ids;
        }

        /// <summary>
        /// False for unknown and combined modes.
        /// </summary>
        public static bool IsConcernCustomSampleTab(string mode)
        {
            return attributes.ContainsKey(mode) && attributes[mode].ConcernCustomSampleTab;
        }

        public static string GetModeFromLocalizedString(string text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return String.Empty;
            }
            // Reverse lookup that compares each mode's localized text with text; SM and SMST share
            // one resource id, so for that text whichever the dictionary enumerates first is
            // returned, and no match gives an empty string.
            var key = attributes.Keys.FirstOrDefault(k => ResManager.GetStrOrId(attributes[k].Ids) == text);

            key = key == null ? String.Empty : key;

            return key;
        }

        public static string[] SplitMode(string mode)
        {
            // Each part is trimmed and empty parts are dropped, so " CD + +CRP" gives ["CD",
            // "CRP"]; repeats and unknown modes are kept.
            var parts = mode.Split(seperator[0]);

            return parts.Select(m => m.Trim()).Where(m => !String.IsNullOrEmpty(m)).ToArray();
        }

        public static string JoinMode(params string[] modeParts)
        {
            // Nulls, blanks and repeats are dropped while first-seen order is kept, so
            // JoinMode("C", null, " CD", "C") gives "C+CD".
            return String.Join(seperator, modeParts.Select(m => m == null ? String.Empty : m.Trim()).Where(m => !String.IsNullOrEmpty(m)).Distinct());
        }

        public static string Add(string mode1, string mode2)
        {
            var modeParts1 = SplitMode(mode1);
            var modeParts2 = SplitMode(mode2);

            // Parts of mode1 come first, then the new parts of mode2; e.g. "C+CRP" and "CRP+SM"
            // give "C+CRP+SM".
            var modes = modeParts1.Union(modeParts2).Distinct().ToArray();
            return JoinMode(modes);
        }

        public static string Substract(string mode1, string mode2)
        {
            var modeParts1 = SplitMode(mode1);
            var modeParts2 = SplitMode(mode2);

            // Removes exact part matches only, so "CDR" minus "CD" stays "CDR"; sub-modes are not
            // considered.
            var modes = modeParts1.Except(modeParts2).ToArray();
            return JoinMode(modes);
        }

        public static string GetMode(string mode, AnalyzeModeGroup group)
        {
            // Unknown parts are dropped and the rest keep their input order, so
            // GetMode("CD+CRP+XYZ", BloodRoutine) gives "CD".
            var modes = SplitMode(mode)
                .Where(m => attributes.ContainsKey(m) && attributes[m].Group == group)
                .ToArray();

            return JoinMode(modes);
        }

        public static bool HasMode(string mode, AnalyzeModeGroup group)
        {
            return !String.IsNullOrEmpty(GetMode(mode, group));
        }

        public static string Substract(string mode, params AnalyzeModeGroup[] groups)
        {
            // Unlike GetMode, unknown parts survive: only parts whose known group is listed are
            // removed, so "C+CRP+XYZ" without Crp gives "C+XYZ".
            var modeParts = SplitMode(mode).Except(attributes.Keys.Where(k => groups.Contains(attributes[k].Group))).ToArray();
            return JoinMode(modeParts);
        }

        public static bool IsAllCompleted(string mode)
        {
            // An empty or null string of remaining modes means nothing is left to run.
            return String.IsNullOrEmpty(mode);
        }

        public static string Sort(string mode)
        {
            if (String.IsNullOrEmpty(mode))
            {
                return String.Empty;
            }

            var sortMode = String.Empty;
            // Collects the parts group by group in groupSorts order; e.g. "SM+CRP+CD" becomes
            // "CD+CRP+SM", while unknown parts and repeats are lost.
            foreach (var group in groupSorts)
            {
                var modePart = GetMode(mode, group);
                sortMode = Add(sortMode, modePart);
            }

            return sortMode;
        }

        public static List<string> Sort(List<string> analyseModes)
        {
            if (analyseModes == null || analyseModes.Count == 0)
            {
                return new List<string>();
            }

            List<string> sortedModes = new List<string>();
            foreach (var group in groupSorts)
            {
                // Modes of the current group from the cached map; input order within a group and
                // repeats are kept, and modes outside the sorted groups are left out.
                var modes = analyzeModeToGroupDict.Where(p => p.Value == group).Select(p => p.Key).ToArray();
                foreach (var mode in analyseModes)
                {
                    if (modes.Contains(mode))
                    {
                        sortedModes.Add(mode);
                    }
                }
            }     
            return sortedModes;
        }

        /// <summary>
        /// 是否是子模式
        /// </summary>
        /// <param name="mode">带检样本的模式(C、CD、CDR、CDRN等)</param>
        /// <param name="targetMode">目标模式(C、CD、CDR、CDRN等)</param>
        /// <param name="includeEquivalent">是否包含等效模式</param>
        /// <returns>返回TRUE表示是子模式</returns>
        public static bool IsSubMode(string mode, string targetMode, bool includeEquivalent)
        {
            // Only single modes take part; a combined string on either side gives false before the
            // other checks.
            if (IsComplexMode(targetMode) || IsComplexMode(mode))
            {
                return false;
            }

            if (String.IsNullOrEmpty(mode)||String.IsNullOrEmpty(targetMode))
            {
                return false;
            }

            var modeAttribute = attributes.ContainsKey(mode) ? attributes[mode] : null;
            var targetModeAttribute = attributes.ContainsKey(targetMode) ? attributes[targetMode] : null;

            if (modeAttribute == null || targetModeAttribute == null)
            {
                return false;
            }

            // Identical modes count as sub-modes, and so do modes of one equivalence class when
            // includeEquivalent is set; otherwise only the target's own SubModes list is checked,
            // without following it further. E.g. ("CD", "CDR") is true, ("CDN", "CDR") is false,
            // and ("A1C_S", "A1C_E") is true only with includeEquivalent.
            if (mode != targetMode && !(includeEquivalent && IsEquivalent(mode, targetMode)))
            {
                return targetModeAttribute.SubModes.Contains(mode);
            }

            return true;
        }

        public static string PromptModes(string newModes, string currentModes)
        {
            var resultModes = new List<string>();
            // Merges each group separately and drops groups that end up empty, so the result
            // follows AllGroups order; e.g. new "CD+CRP" with current "R" gives the parts "CDR"
            // and "CRP".
            foreach (var group in AllGroups)
            {
                var newMode = GetMode(newModes, group);
                var currentMode = GetMode(currentModes, group);

                var mode = PromptMode(newMode, currentMode);
                resultModes.Add(mode);
            }

            return JoinMode(resultModes.ToArray());
        }

        internal static string PromptMode(string newMode, string currentMode)
        {
            // A group part that holds several modes is not merged, and the new request wins.
            if (IsComplexMode(newMode) || IsComplexMode(currentMode))
            {
                return newMode;
            }

            // If one side has nothing for this group, the other side is kept as it is.
            if (String.IsNullOrEmpty(newMode))
            {
                return currentMode;
            }
            else if (String.IsNullOrEmpty(currentMode))
            {
                return newMode;
            }
            else
            {
                // Equivalence is ignored here, so different A1C variants such as A1C_S and A1C_E
                // have no common candidate and the new mode is returned.
                var includeEquivalentModes = false;

                // Candidates are the modes that cover both requests, where each mode counts as
                // covering itself.
                var candidateModes = AllModes.
                    Where(m => IsSubMode(newMode, m, includeEquivalentModes) && IsSubMode(currentMode, m, includeEquivalentModes)).
                    ToList();

                var resultModes = new List<string>();
                foreach (var modeIterator in candidateModes)
                {
                    // Keeps only candidates that contain no other candidate, i.e. the smallest
                    // covering modes; e.g. for new "CD" and current "R", CDR, CDR8X and CDNR cover
                    // both, and CDR8X and CDNR both list CDR, so "CDR" remains.
                    var hasSubMode = candidateModes.Any(m => m != modeIterator && IsSubMode(m, modeIterator, includeEquivalentModes));
                    if (!hasSubMode)
                    {
                        resultModes.Add(modeIterator);
                    }
                }

                // Several minimal candidates resolve to the first in AllModes order; with none,
                // newMode is returned.
                if (resultModes.Count > 0)
                {
                    return resultModes[0];
                }

                return newMode;
            }
        }

        public static AnalyzeModeGroup[] GetGroups(string mode)
        {
            var modes = SplitMode(mode);
            // One group per part, with None for unknown parts.
            return modes.Select(m => GetGroup(m)).ToArray();
        }

        public static AnalyzeModeGroup GetGroup(string mode)
        {
            // Combined strings are not keys, so they also give None.
            if (!attributes.ContainsKey(mode))
            {
                return AnalyzeModeGroup.None;
            }

            return attributes[mode].Group;
        }

        public static List<string> GetUnfinishedModes(IList<string> orderModes, IList<string> analyzedModes)
        {
            if (orderModes == null)
            {
                throw new ArgumentNullException("orderModes");
            }

            if (analyzedModes == null)
            {
                throw new ArgumentNullException("analyzedModes");
            }

            // Works on a copy, so the caller's lists are untouched; each ordered mode that is a
            // sub-mode or equivalent of some analyzed mode is removed, e.g. order ["C", "CRP"]
            // with analyzed ["CD"] leaves ["CRP"]. Combined entries are never removed.
            var result = new List<string>(orderModes);
            foreach (var mode in analyzedModes)
            {
                result.RemoveAll(m => IsSubMode(m, mode, true));
            }

            return result;
        }

        public static bool CanAutoRerun(IEnumerable<string> analyzedModes, string rerunMode, SampleAnalyzeSpecification specification)
        {
            if (analyzedModes == null)
            {
                throw new ArgumentNullException("analyzedModes");
            }

            // An empty rerun mode returns false before specification is checked, so a null
            // specification throws only when there is a mode to judge.
            if (String.IsNullOrEmpty(rerunMode))
            {
                return false;
            }

            if (specification == null)
            {
                throw new ArgumentNullException("specification");
            }

            // A combined or unknown rerun mode maps to None, which has no judger, so the result is
            // false.
            var group = GetGroup(rerunMode);
            var judger = autoRerunJudgers.ContainsKey(group) ? autoRerunJudgers[group] : null;

            return judger != null && judger(analyzedModes, rerunMode, specification);
        }

        internal static bool IsEquivalent(string mode1, string mode2)
        {
            if (mode1 == mode2)
            {
                return true;
            }

            // Unknown modes have no class, so they are equivalent only to themselves.
            var modeAttribute1 = attributes.ContainsKey(mode1) ? attributes[mode1] : null;
            var modeAttribute2 = attributes.ContainsKey(mode2) ? attributes[mode2] : null;

            var mode1Class = modeAttribute1 == null ? String.Empty : modeAttribute1.EquivalentModeClass;
            var mode2Class = modeAttribute2 == null ? String.Empty : modeAttribute2.EquivalentModeClass;

            return !String.IsNullOrEmpty(mode1Class) && !String.IsNullOrEmpty(mode2Class) && mode1Class == mode2Class;
        }

        private static bool IsComplexMode(string mode)
        {
            // A "+" anywhere means several modes are joined in one string.
            if (!mode.Contains(seperator))
            {
                return false;
            }

            return true;
        }

        #region Auto rerun judger

        private static bool CanAutoRerunBloodRoutine(IEnumerable<string> analyzedModes, string rerunMode, SampleAnalyzeSpecification specification)
        {
            if (!specification.AllowAutoReexamMultipleTimes)
            {
                // Without multiple re-exams, a rerun is allowed only when there is at most one
                // earlier blood-routine run.
                return CanAutoRerunLimitByCount(analyzedModes, AnalyzeModeGroup.BloodRoutine, 2);
            }

            int count = 0;
            int matchRerunModeCount = 0;
            foreach (var analyzedMode in analyzedModes)
            {
                var group = GetGroup(analyzedMode);

                if (group == AnalyzeModeGroup.BloodRoutine)
                {
                    count++;
                    // A third earlier blood-routine run stops any rerun.
                    if (count >= 3)
                    {
                        return false;
                    }

                    // Counts earlier runs that already cover the rerun mode, equivalence included.
                    var isSubMode = IsSubMode(rerunMode, analyzedMode, true);
                    matchRerunModeCount+= isSubMode ? 1 : 0;
                }
            }

            // No earlier run, or only one, allows the rerun no matter which mode it was.
            if (count <= 1)
            {
                return true;
            }
      
            // With exactly two earlier runs, a rerun is allowed only if neither covers the rerun
            // mode; e.g. analyzed ["C", "C"] with rerun "CDR" gives true, while ["CD", "CD"] with
            // rerun "C" gives false.
            var canRerun = matchRerunModeCount > 0;

            return !canRerun;
        }

        private static bool CanAutoRerunCrp(IEnumerable<string> analyzedModes, string rerunMode, SampleAnalyzeSpecification specification)
        {
            // CRP, smear and A1C allow a rerun only when their group has no earlier run, while SAA
            // allows one earlier run.
            return CanAutoRerunLimitByCount(analyzedModes, AnalyzeModeGroup.Crp, 1);
        }

        private static bool CanAutoRerunSmear(IEnumerable<string> analyzedModes, string rerunMode, SampleAnalyzeSpecification specification)
        {
            return CanAutoRerunLimitByCount(analyzedModes, AnalyzeModeGroup.Smear, 1);
        }

        private static bool CanAutoRerunA1C(IEnumerable<string> analyzeModes, string rerunMode, SampleAnalyzeSpecification specification)
        {
            return CanAutoRerunLimitByCount(analyzeModes, AnalyzeModeGroup.A1c, 1);
        }

        private static bool CanAutoRerunSaa(IEnumerable<string> analyzedModes, string rerunMode, SampleAnalyzeSpecification specification)
        {
            return CanAutoRerunLimitByCount(analyzedModes, AnalyzeModeGroup.Saa, 2);
        }

        private static bool CanAutoRerunLimitByCount(IEnumerable<string> analyzedModes, AnalyzeModeGroup group, int maxCount)
        {
            // Returns false as soon as the count of analyzed modes in group reaches maxCount, so a
            // rerun is allowed only with fewer than maxCount earlier runs; e.g. maxCount 2 with
            // ["SAA"] gives true, with ["SAA", "SAAD"] false. Modes of other groups are not
            // counted.
            int count = 0;
            foreach (var analyzedMode in analyzedModes)
            {
                var analyzedGroup = GetGroup(analyzedMode);

                count += analyzedGroup == group ? 1 : 0;
                if (count >= maxCount)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
