/*
 * Converts between enum values (age unit, blood mode, item type, sample mode) and the strings
 * ResManager.GetStrOrId returns for resource IDs, in both directions. Each to-string method maps
 * None and unknown values to an empty string. Each from-string method compares its input against
 * the same resolved strings and falls back to the None value when nothing matches. A string
 * therefore converts back only when it was produced by the matching to-string method under the
 * same resources.
 */
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    public class EnumHelper
    {
        /// <summary>
        /// Age units paired with their resource IDs through CollectionAdditory.CreateDictionary;
        /// AgeType.None is not a key, so it has no text, and any age unit left out of these arrays
        /// also gets an empty string from GetAgeTypeStr.
        /// </summary>
        private static Dictionary<AgeType, string> ageTypeDict = CollectionAdditory.
            CreateDictionary<AgeType, string>(
                new AgeType[] { 
                    AgeType.Year,
                    AgeType.Month,
                    AgeType.Week,
                    AgeType.Day,
                    AgeType.Hour
                },
                new string[] { 
                    "IDS_SAMPLE_INFO_AGE_UNIT_YEAR",
                    "IDS_SAMPLE_INFO_AGE_UNIT_MONTH",
                    "IDS_SAMPLE_INFO_AGE_UNIT_WEEK",
                    "IDS_SAMPLE_INFO_AGE_UNIT_DAY",
                    "IDS_SAMPLE_INFO_AGE_UNIT_HOUR"
                }    
             );

        public static string GetAgeTypeStr(AgeType type)
        {
            // Guard so an unmapped value such as AgeType.None returns an empty string instead of
            // the indexer throwing KeyNotFoundException.
            if (!ageTypeDict.ContainsKey(type))
            {
                return string.Empty;
            }

            return ResManager.GetStrOrId(ageTypeDict[type]);
        }

        public static AgeType GetAgeType(string str)
        {
            // Linear scan that resolves every resource ID again on each call and compares it to
            // the input with ordinal string equality; the first unit whose text matches wins, and
            // an unmatched string gives AgeType.None.
            foreach (AgeType type in ageTypeDict.Keys)
            {
                if (ResManager.GetStrOrId(ageTypeDict[type]) == str)
                {
                    return type;
                }
            }
            return AgeType.None;
        }

        public static string GetBloodModeString(BloodMode bloodMode)
        {
            switch (bloodMode)
            {
                case BloodMode.None:
                    return string.Empty;
                case BloodMode.WholeBlood:
                    return ResManager.GetStrOrId("IDS_BLOOD_MODE_WB");
                case BloodMode.Prediluent:
                    return ResManager.GetStrOrId("IDS_BLOOD_MODE_PDD");
                case BloodMode.BodyFluid:
                    return ResManager.GetStrOrId("IDS_BLOOD_MODE_BODY");
                case BloodMode.TinyWholeBlood:
                    return ResManager.GetStrOrId("IDS_BLOOD_MODE_MICRO_WB");
                default:
                    return string.Empty;
            }
        }

        public static BloodMode GetBloodModeFromStr(string str)
        {
            // The checks run in this order, so if two resource IDs resolved to the same text, the
            // earlier mode would be returned.
            if (ResManager.GetStrOrId("IDS_BLOOD_MODE_WB") == str)
            {
                return BloodMode.WholeBlood;
            }
            if (ResManager.GetStrOrId("IDS_BLOOD_MODE_PDD") == str)
            {
                return BloodMode.Prediluent;
            }
            if (ResManager.GetStrOrId("IDS_BLOOD_MODE_BODY") == str)
            {
                return BloodMode.BodyFluid;
            }
            if (ResManager.GetStrOrId("IDS_BLOOD_MODE_MICRO_WB") == str)
            {
                return BloodMode.TinyWholeBlood;
            }

            return BloodMode.None;
        }

        public static string GetItemTypeString(ItemType type)
        {
            switch (type)
            {
                case ItemType.None:
                    return string.Empty;
                case ItemType.Blood:
                    return ResManager.GetStrOrId("IDS_ITEMTYPE_BLOOD");
                case ItemType.BodyFluid:
                    return ResManager.GetStrOrId("IDS_ITEMTYPE_BODYFLUID");
                default:
                    return string.Empty;
            }
        }

        public static ItemType GetItemTypeFromStr(string str)
        {
            // Blood is tested before BodyFluid, so if both IDs resolved to the same text the
            // result would be Blood.
            if (ResManager.GetStrOrId("IDS_ITEMTYPE_BLOOD") == str)
            {
                return ItemType.Blood;
            }
            if (ResManager.GetStrOrId("IDS_ITEMTYPE_BODYFLUID") == str)
            {
                return ItemType.BodyFluid;
            }

            return ItemType.None;
        }

        public static string GetSampleModeString(SampleMode sampleMode)
        {
            switch (sampleMode)
            {
                case SampleMode.None:
                    return string.Empty;
                case SampleMode.Auto:
                    return ResManager.GetStrOrId("IDS_INMODE_AUTO");
                case SampleMode.Manual:
                    // Manual mode uses the resource ID IDS_INMODE without a suffix;
                    // GetSampleModeFromStr tests the same ID so the two methods stay symmetric.
                    return ResManager.GetStrOrId("IDS_INMODE");
                case SampleMode.Close:
                    return ResManager.GetStrOrId("IDS_INMODE_CLOSE");
                default:
                    return string.Empty;
            }
        }

        public static SampleMode GetSampleModeFromStr(string str)
        {
            if (ResManager.GetStrOrId("IDS_INMODE_AUTO") == str)
            {
                return SampleMode.Auto;
            }
            if (ResManager.GetStrOrId("IDS_INMODE") == str)
            {
                return SampleMode.Manual;
            }
            if (ResManager.GetStrOrId("IDS_INMODE_CLOSE") == str)
            {
                return SampleMode.Close;
            }

            return SampleMode.None;
        }
    }
}
