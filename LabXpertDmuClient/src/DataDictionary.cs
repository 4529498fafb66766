/*
 * A static lookup layer turns parameter ids, unit suits, genders, age units and reference groups
 * into display text through ResManager.GetStrOrId, and turns display text back into those values.
 * Forward lookups check a map of resource ids and translate the hit. Reverse lookups scan the same
 * map, translate each entry and compare it with the given text, falling back to a default when
 * nothing matches. The parameter-name and A1c maps are read from DictionaryServiceOP on every
 * access. The description and unit-conversion maps are built on first read and cached in static
 * fields, and the enum maps and reference-group ids are built when the type initializes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public static class DataDictionary
    {
        #region
        /// <summary>
        /// Maximum character counts for the sample and patient text fields. Nothing in this class
        /// checks them, so any code that accepts user input must apply them itself.
        /// </summary>
        public const int MaxPatientTypeLength = 50;
        public const int MaxChartNoLength = 26;
        public const int MaxGenderLength = 20;
        public const int MaxChargeTypeLength = 20;
        public const int MaxDepartmentLength = 50;
        public const int MaxPatientAreaLength = 50;
        public const int MaxBedNoLength = 20;
        public const int MaxSpecimenTypeLength = 50;
        public const int MaxAnimalNameLength = 20;
        public const int MaxAnimalTypeLength = 20;
        public const int MaxOwnerNameLength = 20;
        public const int MaxSenderLength = 20;
        public const int MaxDiagnosisLength = 300;
        public const int MaxRemarkLength = 120;
        public const int MaxSerialNumberLength = 20;
        public const int MaxSampleIDLength = 20;
        public const int MaxAuditerLength = 20;
        public const int MaxVerifierLength = 20;
        /// <summary>
        /// MaxPatientAge and MinPatientAge give the numeric span of an age value. They sit next to
        /// PatientAgePrecision, and only callers give these three values meaning.
        /// </summary>
        public const int MaxPatientAge = 999;
        public const int MinPatientAge = 0;
        public const int PatientAgePrecision = 1;

        /// <summary>
        /// Lower bound for supported date-times. It is built without a DateTimeKind, so its Kind is
        /// Unspecified, and DateTime comparisons against it look only at ticks.
        /// </summary>
        public static readonly DateTime MinSupportDateTime = new DateTime(1970,1,1);

        #endregion

        #region
        private static Dictionary<string, string> bloodResearchParamDict = null;
        private static Dictionary<string, string> bloodReportParamDict = null;
        /// <summary>
        /// Cache behind ParamDescriptionDict. It stays null until the first read, and again after
        /// any read where building the map threw.
        /// </summary>
        private static Dictionary<string, string> paramDescriptionDict = null;
        /// <summary>
        /// Cache behind UnitGroupbyParamNameInfo, filled once from
        /// DictionaryServiceOP.UnitConvertInfos. Later changes to that list are not seen here.
        /// </summary>
        private static Dictionary<string,List<UnitConvertInfo>> unitGroupbyParamNameInfo = null;
        /// <summary>
        /// Passes DictionaryServiceOP.ParamIdsMap straight through on every read, with no caching
        /// here. Its keys are looked up as parameter ids, and its values are handed to
        /// ResManager.GetStrOrId as resource ids.
        /// </summary>
        public static Dictionary<string, string> ParamNameDict 
        {
            get
            {
                return DictionaryServiceOP.ParamIdsMap;
            }
        }

        public static Dictionary<string, string> ParamDescriptionDict
        {
            get
            {
                // Built on the first read only. Every later caller receives the same dictionary
                // instance, so a change any caller makes to it is seen by all.
                if (paramDescriptionDict == null)
                {
                    paramDescriptionDict = CreatParamDescriptionDict();
                }
                return paramDescriptionDict;
            }
        }

        public static Dictionary<string, List<UnitConvertInfo>> UnitGroupbyParamNameInfo
        {
            get
            {
                // Same lazy pattern as ParamDescriptionDict: the grouping is computed once and the
                // cached instance is shared by all callers.
                if (unitGroupbyParamNameInfo == null)
                {
                    unitGroupbyParamNameInfo = CreatUnitGroupbyParamNameInfo();
                }
                return unitGroupbyParamNameInfo;
            }
        }
        /// <summary>
        /// Passes DictionaryServiceOP.A1cParamContainUnitIdsMap straight through.
        /// GetParamNameExtension allows for this being null.
        /// </summary>
        public static Dictionary<string, string> A1cParamDescriptionDict
        {
            get
            {
                return DictionaryServiceOP.A1cParamContainUnitIdsMap;
            }
        }
        #endregion

        #region
        /// <summary>
        /// Returns the translated name for a known id. An unknown id comes back unchanged, so a
        /// caller always gets some text: for an id missing from ParamNameDict, such as "X", the
        /// result is "X".
        /// </summary>
        public static string GetParamName(string paramId)
        {
            if (ParamNameDict.ContainsKey(paramId))
            {
                return ResManager.GetStrOrId(ParamNameDict[paramId]);
            }
            return paramId;
        }

        /// <summary>
        /// Prefers the A1c map, whose entries carry unit wording, and otherwise falls back to
        /// GetParamName. An id found in neither map is therefore returned as given.
        /// </summary>
        public static string GetParamNameExtension(string paramId)
        {
            if (A1cParamDescriptionDict != null && A1cParamDescriptionDict.ContainsKey(paramId))
            {
                return ResManager.GetStrOrId(A1cParamDescriptionDict[paramId]);
            }
            return GetParamName(paramId);
        }

        const string Star = "*";
        /// <summary>
        /// With isAddStarPrefix true, a known id whose translation is "WBC" yields "*WBC". An
        /// unknown id is returned bare whatever the flag is, so it never gets the star.
        /// </summary>
        public static string GetParamNameWithPrefix(string paramId,bool isAddStarPrefix)
        {
            if (ParamNameDict.ContainsKey(paramId))
            {
                if (!isAddStarPrefix)
                {
                    return ResManager.GetStrOrId(ParamNameDict[paramId]);
                }
                else
                {
                    return Star + ResManager.GetStrOrId(ParamNameDict[paramId]);
                }
            }
            return paramId;
        }

        /// <summary>
        /// Reverse of GetParamName: a linear scan that translates every entry until one equals
        /// paramNameStr. If two ids translate to the same text, the dictionary's enumeration order
        /// decides which one wins. Unlike GetParamName, a miss returns string.Empty rather than the
        /// input.
        /// </summary>
        public static string GetParamNameParamId(string paramNameStr)
        {
            foreach (var paramId in DataDictionary.ParamNameDict.Keys) 
            {
                if (ResManager.GetStrOrId(DataDictionary.ParamNameDict[paramId]) == paramNameStr)
                {
                    return paramId;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Reverse lookup over refgroupIds, comparing each translated id with the given text. A
        /// miss returns the input unchanged, so text that is already an id, or is unknown, passes
        /// straight through.
        /// </summary>
        public static string GetRefGroupId(string RefGroupNameStr)
        {
            foreach (var str in refgroupIds)
            {
                if (ResManager.GetStrOrId(str) == RefGroupNameStr)
                {
                    return str;
                }
            }
            return RefGroupNameStr;
        }

        /// <summary>
        /// Builds a new list from the map's values, which are the strings the other lookups pass to
        /// ResManager.GetStrOrId, not from its keys.
        /// </summary>
        public static List<string> GetAllParamIds()
        {
            return ParamNameDict.Values.ToList();
        }

        #region UnitSuitType
        /// <summary>
        /// The enum array and the resource-id array are written in matching order. Adding a suit
        /// means adding to both arrays at the same position. As a static initializer, this runs
        /// once when DataDictionary is first touched.
        /// </summary>
        private static Dictionary<UnitSuitType, string> unitSuitTypeDict = CollectionAdditory.CreateDictionary<UnitSuitType, string>(
                new UnitSuitType[] { UnitSuitType.America, UnitSuitType.Canada, UnitSuitType.Chinese, UnitSuitType.Custom, UnitSuitType.English, UnitSuitType.Holand,UnitSuitType.SI ,UnitSuitType.Europe},
                new string[] { "IDS_GESETTING_PARAUNIT_USA", "IDS_GESETTING_PARAUNIT_CANADA", "IDS_GESETTING_PARAUNIT_CHINA", "IDS_COUNT_USRR_DEFINED", "IDS_GESETTING_PARAUNIT_BRITAIN", "IDS_GESETTING_PARAUNIT_NETHERLANDS", "IDS_GESETTING_PARAUNIT_INTERNATIONAL", "IDS_GESETTING_PARAUNIT_EUROPE" });

        /// <summary>
        /// Returns string.Empty for any suit type that is not listed in the map, and the translated
        /// resource otherwise.
        /// </summary>
        public static string GetUnitSuitStr(UnitSuitType type)
        {
            if (!unitSuitTypeDict.ContainsKey(type))
            {
                return string.Empty;
            }
            return ResManager.GetStrOrId(unitSuitTypeDict[type]);
        }

        /// <summary>
        /// Display text that matches no suit becomes UnitSuitType.SI, so an unrecognised selection
        /// quietly turns into SI rather than failing.
        /// </summary>
        public static UnitSuitType GetUnitSuitType(string str)
        {
            foreach (UnitSuitType type in unitSuitTypeDict.Keys)
            {
                if (ResManager.GetStrOrId(unitSuitTypeDict[type]) == str)
                {
                    return type;
                }
            }
            return UnitSuitType.SI;
        }
        #endregion
        #region GenderType
        /// <summary>
        /// None maps to the empty id, so GetGenderTypeStr(None) shows a blank entry. Unknown is
        /// paired with the resource id IDS_SAMPLE_INFO_GENDER_UNKNOWN.
        /// </summary>
        private static Dictionary<GenderType, string> genderTypeDict = CollectionAdditory.CreateDictionary<GenderType, string>(
        new GenderType[] { GenderType.None, GenderType.Male, GenderType.Female, GenderType.Unknown },
        new string[] { string.Empty, "IDS_SAMPLE_INFO_MALE", "IDS_SAMPLE_INFO_FEMALE", "IDS_SAMPLE_INFO_GENDER_UNKNOWN" });
        /// <summary>
        /// A gender value that is not listed in genderTypeDict yields string.Empty, the same as the
        /// blank text that None produces.
        /// </summary>
        public static string GetGenderTypeStr(GenderType type)
        {
            if (!genderTypeDict.ContainsKey(type))
            {
                return string.Empty;
            }
            return ResManager.GetStrOrId(genderTypeDict[type]);
        }

        /// <summary>
        /// Scans in map order and compares translated text. Text that matches no entry maps to
        /// GenderType.Unknown, so unrecognised input is never treated as None.
        /// </summary>
        public static GenderType GetGenderType(string str)
        {
            foreach (GenderType type in genderTypeDict.Keys)
            {
                if (ResManager.GetStrOrId(genderTypeDict[type]) == str)
                {
                    return type;
                }
            }
            return GenderType.Unknown;
        }
        #endregion
        #region AgeType
        /// <summary>
        /// None is listed first with the empty resource id, and it is the value GetAgeType falls
        /// back to.
        /// </summary>
        private static Dictionary<AgeType, string> ageTypeDict = CollectionAdditory.CreateDictionary<AgeType, string>(
            new AgeType[] { AgeType.None, AgeType.Year, AgeType.Month, AgeType.Week, AgeType.Day,AgeType.Hour },
            new string[] { string.Empty, "IDS_SAMPLE_INFO_AGE_UNIT_YEAR", "IDS_SAMPLE_INFO_AGE_UNIT_MONTH", "IDS_SAMPLE_INFO_AGE_UNIT_WEEK", "IDS_SAMPLE_INFO_AGE_UNIT_DAY", "IDS_SAMPLE_INFO_AGE_UNIT_HOUR"});
        public static string GetAgeTypeStr(AgeType type)
        {
            if (!ageTypeDict.ContainsKey(type))
            {
                return string.Empty;
            }
            return ResManager.GetStrOrId(ageTypeDict[type]);
        }

        /// <summary>
        /// One translated string per map entry, None's entry included. The list follows the
        /// dictionary's enumeration order, which is what a selection list bound to it will show.
        /// </summary>
        public static IList<string> GetAgeTypeStrs()
        {
            return ageTypeDict.Values.Select(v => ResManager.GetStrOrId(v)).ToList();
        }

        /// <summary>
        /// Text that matches no age unit maps to AgeType.None rather than throwing.
        /// </summary>
        public static AgeType GetAgeType(string str)
        {
            foreach (AgeType type in ageTypeDict.Keys)
            {
                if (ResManager.GetStrOrId(ageTypeDict[type]) == str)
                {
                    return type;
                }
            }
            return AgeType.None;
        }

        /// <summary>
        /// Maps display text back to the untranslated resource id. For example, text equal to
        /// GetStrOrId("IDS_SAMPLE_INFO_AGE_UNIT_YEAR") returns "IDS_SAMPLE_INFO_AGE_UNIT_YEAR".
        /// Unmatched text is returned as it was given.
        /// </summary>
        public static string GetAgeTypeShortcutItemValue(string str)
        {
            foreach (string item in ageTypeDict.Values)
            {
                if (ResManager.GetStrOrId(item) == str)
                {
                    return item;
                }
            }
            return str;
        }

        /// <summary>
        /// Gender version of GetAgeTypeShortcutItemValue. It returns the resource id whose
        /// translation equals str, or str itself when no entry matches.
        /// </summary>
        public static string GetGenderShortcutItemValue(string str)
        {
            foreach (string item in genderTypeDict.Values)
            {
                if (ResManager.GetStrOrId(item) == str)
                {
                    return item;
                }
            }
            return str;
        }

        #endregion
        #region Refgroup
        /// <summary>
        /// Static initializers run in textual order when the type initializes. This one calls
        /// DictionaryServiceOP, so the first use of any non-const DataDictionary member needs that
        /// service ready. If it throws, the type fails with a TypeInitializationException and stays
        /// unusable.
        /// </summary>
        private static string[] refgroupIds = CreateRefgroupIds();

        /// <summary>
        /// Translates the ids in stored order, so the first string comes from the leading empty id.
        /// The indexes line up with refgroupIds.
        /// </summary>
        public static IList<string> GetRefgroupStrs()
        {
            return refgroupIds.Select(ids => ResManager.GetStrOrId(ids)).ToList();
        }

        private static string[] CreateRefgroupIds()
        {
            // The leading empty id gives a blank first choice ahead of the real groups.
            // AllRefGroupIds is enumerated only here, at type initialization.
            string[] ids = new string[] { string.Empty };
            return ids.Concat(DictionaryServiceOP.AllRefGroupIds).ToArray();
        }
        #endregion

        #region
        /// <summary>
        /// Groups every UnitConvertInfo by ParamName. Each list keeps the items in their source
        /// order, because LINQ grouping keeps element order within a group.
        /// </summary>
        private static Dictionary<string, List<UnitConvertInfo>> CreatUnitGroupbyParamNameInfo()
        {
            Dictionary<string, List<UnitConvertInfo>> dict = new Dictionary<string, List<UnitConvertInfo>>();
            List<UnitConvertInfo> list = DictionaryServiceOP.UnitConvertInfos;
            var result = from u in list                                                        
                         group u by u.ParamName;
           // Group keys are distinct, so Add never meets a duplicate. A group with a null
           // ParamName would make Add throw ArgumentNullException, and the lazy getter would then
           // leave its cache null.
           foreach (IGrouping<string, UnitConvertInfo> igroup in result.ToList())
            {
                string paramName = igroup.Key;
                List<UnitConvertInfo> infos = igroup.ToList<UnitConvertInfo>();
                dict.Add(paramName, infos);
            }
            return dict;
        }

        /// <summary>
        /// Keys are whatever strings the provider properties return. If two properties return the
        /// same string, Add throws ArgumentException, or ArgumentNullException for null. The whole
        /// build then fails, the getter keeps its cache null, and the next read tries again.
        /// </summary>
        private static Dictionary<string, string> CreatParamDescriptionDict()
        {
            Dictionary<string, string> addDictData = new Dictionary<string, string>();

            ParaNameWordsProvider provider = DictionaryServiceOP.ParamNameWords;
            // Each entry pairs a provider parameter key with a resource id. A parameter missing
            // from this list falls through to GetSpecialParamDescription.
            addDictData.Add(provider.Wbc, "IDS_REPORT_PARAM_WBC");
            addDictData.Add(provider.BasCount, "IDS_REPORT_PARAM_BAS_COUNT");
            addDictData.Add(provider.BasPercent, "IDS_REPORT_PARAM_BAS_PERCENT");
            addDictData.Add(provider.NeuCount, "IDS_REPORT_PARAM_NEU_COUNT");
            addDictData.Add(provider.NeuPercent, "IDS_REPORT_PARAM_NEU_PERCENT");
            addDictData.Add(provider.EosCount, "IDS_REPORT_PARAM_EOS_COUNT");
            addDictData.Add(provider.ImgCount, "IDS_RESEARCH_PARAM_IMG_COUNT");
            addDictData.Add(provider.EosPercent, "IDS_REPORT_PARAM_EOS_PERCENT");
            addDictData.Add(provider.LymCount, "IDS_REPORT_PARAM_LYM_COUNT");
            addDictData.Add(provider.LymPercent, "IDS_REPORT_PARAM_LYM_PERCENT");
            addDictData.Add(provider.MonCount, "IDS_REPORT_PARAM_MON_COUNT");
            addDictData.Add(provider.MonPercent, "IDS_REPORT_PARAM_MON_PERCENT");
            addDictData.Add(provider.ImgPercent, "IDS_RESEARCH_PARAM_IMG_PERCENT");
            addDictData.Add(provider.Rbc, "IDS_REPORT_PARAM_RBC");
            addDictData.Add(provider.Hgb, "IDS_REPORT_PARAM_HGB");
            addDictData.Add(provider.Hct, "IDS_REPORT_PARAM_HCT");
            addDictData.Add(provider.Mcv, "IDS_REPORT_PARAM_MCV");
            addDictData.Add(provider.Mch, "IDS_REPORT_PARAM_MCH");
            addDictData.Add(provider.Mchc, "IDS_REPORT_PARAM_MCHC");
            addDictData.Add(provider.RdwCV, "IDS_REPORT_PARAM_RDWCV");
            addDictData.Add(provider.RdwSD, "IDS_REPORT_PARAM_RDWSD");
            addDictData.Add(provider.Plt, "IDS_REPORT_PARAM_PLT");
            addDictData.Add(provider.Mpv, "IDS_REPORT_PARAM_MPV");
            addDictData.Add(provider.Pdw, "IDS_REPORT_PARAM_PDW");
            addDictData.Add(provider.Pct, "IDS_REPORT_PARAM_PCT");
            addDictData.Add(provider.Plcr, "IDS_REPORT_PARAM_PLCR");
            addDictData.Add(provider.Plcc, "IDS_REPORT_PARAM_PLCC");
            addDictData.Add(provider.RetCount, "IDS_REPORT_PARAM_RET_COUNT");
            addDictData.Add(provider.RetPercent, "IDS_REPORT_PARAM_RET_PERCENT");
            addDictData.Add(provider.Irf, "IDS_REPORT_PARAM_IRF");
            addDictData.Add(provider.Lfr, "IDS_REPORT_PARAM_LFR");
            addDictData.Add(provider.Mfr, "IDS_REPORT_PARAM_MFR");
            addDictData.Add(provider.Hfr, "IDS_REPORT_PARAM_HFR");
            addDictData.Add(provider.NrbcCount, "IDS_REPORT_PARAM_NRBC_COUNT");
            addDictData.Add(provider.NrbcPercent, "IDS_REPORT_PARAM_NRBC_PERCENT");
            addDictData.Add(provider.Crp, "IDS_REPORT_PARAM_CRP");
            addDictData.Add(provider.Ipf, "IDS_REPORT_PARAM_IPF");
            addDictData.Add(provider.Rhe, "IDS_REPORT_PARAM_RHE");
            addDictData.Add(provider.HSCrp, "IDS_REPORT_PARAM_HSCRP");
            addDictData.Add(provider.ConCrp, "IDS_REPORT_PARAM_CONCRP");
            addDictData.Add(provider.HfcCount, "IDS_RESEARCH_PARAM_HFC_COUNT");
            addDictData.Add(provider.HfcPercent, "IDS_RESEARCH_PARAM_HFC_PERCENT");
            addDictData.Add(provider.RbcO, "IDS_RESEARCH_PARAM_RBCO");
            addDictData.Add(provider.PltO, "IDS_RESEARCH_PARAM_PLTO");
            addDictData.Add(provider.PltI, "IDS_RESEARCH_PARAM_PLTI");
            addDictData.Add(provider.WbcO, "IDS_RESEARCH_PARAM_WBCO");
            addDictData.Add(provider.WbcR, "IDS_RESEARCH_PARAM_WBCR");
            addDictData.Add(provider.WbcB, "IDS_RESEARCH_PARAM_WBCB");
            addDictData.Add(provider.TncB, "IDS_RESEARCH_PARAM_TNCB");
            addDictData.Add(provider.TncN, "IDS_RESEARCH_PARAM_TNCN");
            addDictData.Add(provider.WbcD, "IDS_RESEARCH_PARAM_WBCD");
            addDictData.Add(provider.TncD, "IDS_RESEARCH_PARAM_TNCD");
            addDictData.Add(provider.ImeCount, "IDS_RESEARCH_PARAM_IME_COUNT");
            addDictData.Add(provider.ImePercent, "IDS_RESEARCH_PARAM_IME_PERCENT");
            addDictData.Add(provider.H_NRPercent, "IDS_RESEARCH_PARAM_HNR_PERCENT");
            addDictData.Add(provider.L_NRPercent, "IDS_RESEARCH_PARAM_LNR_PERCENT");
            addDictData.Add(provider.Nlr, "IDS_RESEARCH_PARAM_NLR");
            addDictData.Add(provider.Plr, "IDS_RESEARCH_PARAM_PLR");
            addDictData.Add(provider.InRCount, "IDS_RESEARCH_PARAM_InR_COUNT");
            addDictData.Add(provider.InRPercent, "IDS_RESEARCH_PARAM_InR_PERCENT");
            addDictData.Add(provider.MicCount, "IDS_PARAM_FULLNAME_MicCount_NP");
            addDictData.Add(provider.MicPercent, "IDS_PARAM_FULLNAME_MicPer_NP");
            addDictData.Add(provider.MacCount, "IDS_PARAM_FULLNAME_MacCount_NP");
            addDictData.Add(provider.MacPercent, "IDS_PARAM_FULLNAME_MacPer_NP");
            addDictData.Add(provider.FrcCount, "IDS_RESEARCH_PARAM_FRC_COUNT");
            addDictData.Add(provider.FrcPercent, "IDS_RESEARCH_PARAM_FRC_PERCENT");
            addDictData.Add(provider.H_Ipf, "IDS_RESEARCH_PARAM_HIPF");
            addDictData.Add(provider.IpfCount, "IDS_RESEARCH_PARAM_IPF_COUNT");
            addDictData.Add(provider.Rpi, "IDS_RESEARCH_PARAM_RPI");
            addDictData.Add(provider.Mrv, "IDS_PARAM_FULLNAME_Mrv_NP");
            addDictData.Add(provider.PdwSD, "IDS_RESEARCH_PARAM_PDWSD");
            addDictData.Add(provider.NeuX, "IDS_RESEARCH_PARAM_NEUX");
            addDictData.Add(provider.NeuY, "IDS_RESEARCH_PARAM_NEUY");
            addDictData.Add(provider.NeuZ, "IDS_RESEARCH_PARAM_NEUZ");
            addDictData.Add(provider.LymX, "IDS_RESEARCH_PARAM_LYMX");
            addDictData.Add(provider.LymY, "IDS_RESEARCH_PARAM_LYMY");
            addDictData.Add(provider.LymZ, "IDS_RESEARCH_PARAM_LYMZ");
            addDictData.Add(provider.MonX, "IDS_RESEARCH_PARAM_MONX");
            addDictData.Add(provider.MonY, "IDS_RESEARCH_PARAM_MONY");
            addDictData.Add(provider.MonZ, "IDS_RESEARCH_PARAM_MONZ");
            addDictData.Add(provider.Srbc, "IDS_RESEARCH_PARAM_SRBC");
            addDictData.Add(provider.Lrbc, "IDS_RESEARCH_PARAM_LRBC");
            addDictData.Add(provider.Smcv, "IDS_RESEARCH_PARAM_SMCV");
            addDictData.Add(provider.Lmcv, "IDS_RESEARCH_PARAM_LMCV");
            addDictData.Add(provider.Mchr, "IDS_RESEARCH_PARAM_MCHR");
            addDictData.Add(provider.Hdw, "IDS_RESEARCH_PARAM_HDW");
            addDictData.Add(provider.Mpc, "IDS_RESEARCH_PARAM_MPC");
            addDictData.Add(provider.Mpm, "IDS_RESEARCH_PARAM_MPM");
            addDictData.Add(provider.HyperPercent, "IDS_RESEARCH_PARAM_HYPER");
            addDictData.Add(provider.HypoPercent, "IDS_RESEARCH_PARAM_HYPO");
            addDictData.Add(provider.WbcBf, "IDS_PARAM_FULLNAME_WbcBf");
            addDictData.Add(provider.RbcBf, "IDS_PARAM_FULLNAME_RbcBf");
            addDictData.Add(provider.MnCount, "IDS_PARAM_FULLNAME_MnCount");
            addDictData.Add(provider.PmnCount, "IDS_PARAM_FULLNAME_PmnCount");
            addDictData.Add(provider.MnPercent, "IDS_PARAM_FULLNAME_MnPercent");
            addDictData.Add(provider.PmnPercent, "IDS_PARAM_FULLNAME_PmnPercent");
            addDictData.Add(provider.TncbfCount, "IDS_PARAM_FULLNAME_TncbfCount");
            addDictData.Add(provider.EosbfCount, "IDS_PARAM_FULLNAME_EosbfCount");
            addDictData.Add(provider.EosbfPercent, "IDS_PARAM_FULLNAME_EosbfPercent");
            addDictData.Add(provider.HfbfCount, "IDS_PARAM_FULLNAME_HFBF_COUNT");
            addDictData.Add(provider.HfbfPercent, "IDS_PARAM_FULLNAME_HFBF_PERCENT");
            addDictData.Add(provider.RbcbfR, "IDS_PARAM_FULLNAME_RBCBF_R");
            addDictData.Add(provider.NeuCountbf, "IDS_PARAM_FULLNAME_NeuCountBF");
            addDictData.Add(provider.NeuPerbf, "IDS_PARAM_FULLNAME_NeuPerBF");
            addDictData.Add(provider.LybfCount, "IDS_PARAM_FULLNAME_LYMCOUNTBF");
            addDictData.Add(provider.LybfPercent, "IDS_PARAM_FULLNAME_LYMPERBF");
            addDictData.Add(provider.MobfCount, "IDS_PARAM_FULLNAME_MOCOUNTBF");
            addDictData.Add(provider.MobfPercent, "IDS_PARAM_FULLNAME_MOPERBF");
            // The three HbA1c variants are separate keys that share one description id, which a
            // dictionary allows because only keys must be unique.
            addDictData.Add(provider.Hba1cNgsp, "IDS_PARAM_FULLNAME_HBA1C");
            addDictData.Add(provider.Hba1cMonos, "IDS_PARAM_FULLNAME_HBA1C");
            addDictData.Add(provider.Hba1cIfcc, "IDS_PARAM_FULLNAME_HBA1C");
            addDictData.Add(provider.Hbf, "IDS_PARAM_FULLNAME_HBF");
            addDictData.Add(provider.Hba1, "IDS_PARAM_FULLNAME_HBA1");
            addDictData.Add(provider.Eag, "IDS_PARAM_FULLNAME_EAG");
            addDictData.Add(provider.Saa, "IDS_PARAM_FULLNAME_SAA");
            addDictData.Add(provider.SaaCrp, "IDS_PARAM_FULLNAME_SAA_CRP");
            return addDictData;
        }


        /// <summary>
        /// Checks the cached description map first. Parameters absent from it are passed to
        /// GetSpecialParamDescription, which may return string.Empty.
        /// </summary>
        public static string GetParamDescription(string param, InstrumentType instrument)
        {
            if (ParamDescriptionDict.Keys.Contains(param))
            {
                return ResManager.GetStrOrId(ParamDescriptionDict[param]);
            }
            return GetSpecialParamDescription(param, instrument);
        }

        /// <summary>
        /// Only provider.WbcN is handled here, and the instrument picks its text. For example,
        /// BC6800Plus gives IDS_RESEARCH_PARAM_WBCN, while an instrument not named in the condition
        /// gives IDS_RESEARCH_PARAM_WBCW. Every other parameter returns string.Empty.
        /// </summary>
        private static string GetSpecialParamDescription(string param,InstrumentType instrument)
        {
            ParaNameWordsProvider provider = DictionaryServiceOP.ParamNameWords;
            if (param == provider.WbcN)
            {
                if (instrument == InstrumentType.InternalBC6800 || instrument == InstrumentType.InternationalBC6800 || instrument == InstrumentType.BC6800Plus)
                {
                    return ResManager.GetStrOrId("IDS_RESEARCH_PARAM_WBCN");
                }
                else
                {
                    return ResManager.GetStrOrId("IDS_RESEARCH_PARAM_WBCW");
                }              
            }
            return string.Empty;
        }

        #endregion
        #endregion
    }
}
