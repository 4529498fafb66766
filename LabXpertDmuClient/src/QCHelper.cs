/*
 * Converts quality-control values between enum form and the localized text shown to users, formats
 * result strings into fixed-width columns, and answers yes/no questions about lots, dates,
 * channels and rule codes. Most text lookups go through ResManager.GetStrOrId, and each
 * text-to-enum method compares against the same resource ids that its enum-to-text partner
 * returns, so each pair must be edited together. CRP and SAA parameter names live in a lazily
 * built list of channel and parameter pairs that GetChannelType and GetParamDisplayName share,
 * with the generated display name as the text both sides match on. Two small data classes at the
 * end hold reference limits and the position of a QC set.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;

using Quavito.Hematology;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CustomControls;

using QCParamVariableRangeArr = System.Collections.Generic.Dictionary<Quavito.Hematology.LabXpertServices.CountChannelType, Quavito.Hematology.CommonTypes.QCParamVariableRange[]>;
using QCParamsArr = System.Collections.Generic.Dictionary<Quavito.Hematology.LabXpertServices.CountChannelType, string[]>;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using QCMaterialLevel = Quavito.Hematology.CommonTypes.QCMaterialLevel;
    using QCMaterialSource = Quavito.Hematology.CommonTypes.QCMaterialSource;
    using QCLostRuleCode = Quavito.Hematology.CommonTypes.QCLostRuleCode;
    public class QCHelper
    {
        /// <summary>
        /// Fully opaque, because FromArgb with three components sets alpha to 255; being a public
        /// static field, any caller can replace it for every later reader.
        /// </summary>
        public static Color ExpiryColor = Color.FromArgb(255, 100, 100);

        #region judge 

        /// <summary>
        /// Null and empty lot numbers are invalid, but a whitespace-only lot number passes.
        /// </summary>
        public static bool IsValidLotNo(string lotNo)
        {
            return !string.IsNullOrEmpty(lotNo);
        }

        /// <summary>
        /// A date counts as expired when it lies before DateTimeHelper.Today or its date part is
        /// after the end of 2036, with DateTime.MaxValue exempt so it can mean no expiry;
        /// DateTime.MinValue, for example, counts as expired.
        /// </summary>
        public static bool IsExpiry(DateTime date)
        {
            var result = false;
            // The lower bound compares the full value including time, while the upper bound
            // compares only the date part.
            if (date < DateTimeHelper.Today || date.Date > new DateTime(2036, 12, 31))
            {
                // MaxValue lies beyond 2036 and would otherwise always be reported as expired.
                if (date != DateTime.MaxValue)
                {
                    result = true;
                }
            }
            return result;
        }
        #endregion
        /// <summary>
        /// Splits a space-separated result into a leading marker, middle tokens and a final value,
        /// then right-aligns the value part to at least seven characters after the marker. Example
        /// with printEditFlag true and " ↑ 12.5 ", assuming '5' is not the first character of
        /// IDS_E_FLAG_1: tokens are ↑ and 12.5, the prefix is "↑ ", the value becomes "12.5 " (five
        /// characters), two padding spaces are added, and the result is "↑   12.5 ". A lone token
        /// "12.5" gets the three-space prefix instead, giving "     12.5 ".
        /// </summary>
        public static string FormatQCResultStr(string value, bool printEditFlag)
        {
            string result = string.Empty;
            if (string.IsNullOrEmpty(value))
            {
                return result;
            }
            // Only spaces are trimmed, not tabs or other whitespace; doubled inner spaces still
            // produce empty tokens in the split below.
            string data = value.TrimStart(' ');
            data = data.TrimEnd(' ');
            string[] values = data.Split(' ');
            if (null == values || values.Length <= 0) 
            {
                return result;
            }
            int length = values.Length;
            string prefix = string.Empty;

            var lastToken = values[length - 1];
            // When flags are not printed, trailing characters equal to the first character of
            // either flag resource are stripped from the value.
            var valueToken = printEditFlag ? lastToken : lastToken.TrimEnd(ResManager.GetStrOrId("IDS_E_FLAG_1")[0], ResManager.GetStrOrId("IDS_E_FLAG_2")[0]);
            // With one token there is no marker, so three spaces stand in for it; a single token
            // is therefore treated as the value, not as a marker.
            if (length <= 1)
            {
                prefix = StrSpace(3);
            }
            else
            {
                // An arrow marker is followed by one space, any other marker by two.
                if (values[0] == "↓" || values[0] == "↑")
                {
                    prefix = values[0] + StrSpace(1);
                }
                else
                {
                    prefix = values[0] + StrSpace(2);
                }
            }

            // A value ending in the first flag character gets no trailing space, so "12.5" plus a
            // space and "12.5" plus that flag have the same width and line up in a column.
            if (valueToken.Length > 0 && valueToken[valueToken.Length - 1] != ResManager.GetStrOrId("IDS_E_FLAG_1")[0])
            {
                valueToken = valueToken + StrSpace(1);
            }
            var builder = new System.Text.StringBuilder();
            // Tokens between the first and the last are kept in order, each followed by one space;
            // with two tokens this loop does nothing.
            for (int i = 1; i < length - 1; i++)
            {
                builder.Append(values[i] + StrSpace(1));
            }
            var valueText = builder.ToString() + valueToken;
            var valueLength = valueText.Length;
            var padding = string.Empty;
            // Text of seven characters or more is left as is and never truncated, so long values
            // push the column wider.
            if (valueLength < 7)
            {
                padding = StrSpace(7 - valueLength);
            }
            result = prefix + padding + valueText;
            return result;
        }
        /// <summary>
        /// Zero and negative counts give an empty string instead of letting the string constructor
        /// throw.
        /// </summary>
        public static string StrSpace(int num)
        {
            if (num <= 0)
            {
                return string.Empty;
            }
            return new string(' ', num);
        }

        #region GetString

        public static string GetChannel(CountChannelType type)
        {
            switch (type)
            {
                case CountChannelType.Default:
                    return string.Empty;
                // Saa1 and Saa2 share the text of Crp1 and Crp2. Default and unknown channels give "".
                case CountChannelType.Crp1:
                    return ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_1");
                case CountChannelType.Crp2:
                    return ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_2");
                case CountChannelType.Crp3:
                    return ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_3");
                case CountChannelType.Crp4:
                    return ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_4");
                case CountChannelType.Saa1:
                    return ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_1");
                case CountChannelType.Saa2:
                    return ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL_2");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The mapping is the reverse of GetLevel, which compares against the same resource ids;
        /// Normal and Abnormal reuse the texts that GetCrpLevelStr uses.
        /// </summary>
        public static string GetLevelStr(QCMaterialLevel type)
        {
            switch (type)
            {
                case QCMaterialLevel.High:
                    return ResManager.GetStrOrId("IDS_SETUP_ALARM_LEVEL3");
                case QCMaterialLevel.Middle:
                    return ResManager.GetStrOrId("IDS_SETUP_ALARM_LEVEL2");
                case QCMaterialLevel.Low:
                    return ResManager.GetStrOrId("IDS_SETUP_ALARM_LEVEL1");
                case QCMaterialLevel.Normal:
                    return ResManager.GetStrOrId("IDS_STAT_NORMAL_RESULT");
                case QCMaterialLevel.Abnormal:
                    return ResManager.GetStrOrId("IDS_QC_CRP_PATHOLOGY");
                case QCMaterialLevel.Crl1:
                    return ResManager.GetStrOrId("IDS_QC_LEVEL_CRL1");
                case QCMaterialLevel.Crl2:
                    return ResManager.GetStrOrId("IDS_QC_LEVEL_CRL2");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Casts between the two QCMaterialLevel enums by numeric value, so it relies on both enums
        /// giving matching members the same underlying numbers.
        /// </summary>
        public static string GetLevelStr(Quavito.Hematology.LabXpertServices.QCMaterialLevel type)
        {
            return GetLevelStr((QCMaterialLevel)type);
        }

        /// <summary>
        /// Collapses the levels into two CRP texts: Low and Normal read as normal, High and
        /// Abnormal as pathological; every other level, Middle included, gives an empty string.
        /// </summary>
        public static string GetCrpLevelStr(QCMaterialLevel type)
        {
            switch (type)
            {
                case QCMaterialLevel.Low:
                case QCMaterialLevel.Normal:
                    return ResManager.GetStrOrId("IDS_STAT_NORMAL_RESULT");
                case QCMaterialLevel.High:
                case QCMaterialLevel.Abnormal:
                    return ResManager.GetStrOrId("IDS_QC_CRP_PATHOLOGY");
                default:
                    return string.Empty;
            }
        }

       
        /// <summary>
        /// Compares against each level's localized text in turn, and the first match wins; text
        /// that matches none, including null, gives default(QCMaterialLevel), the member with value
        /// zero.
        /// </summary>
        public static QCMaterialLevel GetLevel(string data)
        {
            var result = default(QCMaterialLevel);
            if (data == ResManager.GetStrOrId("IDS_SETUP_ALARM_LEVEL3"))
            {
                result = QCMaterialLevel.High;
            }
            else if (data == ResManager.GetStrOrId("IDS_SETUP_ALARM_LEVEL2"))
            {
                result = QCMaterialLevel.Middle;
            }
            else if (data == ResManager.GetStrOrId("IDS_SETUP_ALARM_LEVEL1"))
            {
                result = QCMaterialLevel.Low;
            }
            else if (data == ResManager.GetStrOrId("IDS_STAT_NORMAL_RESULT"))
            {
                result = QCMaterialLevel.Normal;
            }
            else if (data == ResManager.GetStrOrId("IDS_QC_CRP_PATHOLOGY"))
            {
                result = QCMaterialLevel.Abnormal;
            }
            else if (data == ResManager.GetStrOrId("IDS_QC_LEVEL_CRL1"))
            {
                result = QCMaterialLevel.Crl1;
            }
            else if (data == ResManager.GetStrOrId("IDS_QC_LEVEL_CRL2"))
            {
                result = QCMaterialLevel.Crl2;
            }
            return result;
        }

        /// <summary>
        /// Unknown sources give an empty string, which GetQCMaterialSource then reads back as
        /// Quavito_BC_6D.
        /// </summary>
        public static string GetQCMaterialSourceStr(QCMaterialSource type)
        {
            switch (type)
            {
                case QCMaterialSource.Other_BR60:
                    return ResManager.GetStrOrId("IDS_QC_SUBTYPE_OTHER_BR60");
                case QCMaterialSource.Quavito_BC_6D:
                    return ResManager.GetStrOrId("IDS_QC_SUBTYPE_QUAVITO_BC_6D");
                case QCMaterialSource.Quavito_BC_RET:
                    return ResManager.GetStrOrId("IDS_QC_SUBTYPE_QUAVITO_BC_RET");
                default:
                    return string.Empty;
            }
        }


        /// <summary>
        /// Builds sample mode and blood mode joined by "-", and adds the analyze mode as a third
        /// part only when the analyzer service reports more than one supported mode for the
        /// instrument type. A null or single-entry list gives two parts, such as "A-B", while
        /// several modes give "A-B-C". The service is queried on every call.
        /// </summary>
        public static string GetModeString(QCCountInfo countInfo, InstrumentType instrumentType)
        {
            if (null == countInfo)
            {
                throw new ArgumentNullException("countInfo");
            }
            var result = UIHelper.GetSampleModeString(countInfo.SampleMode);
            // BloodMode on the count info is converted to the BloodMode enum by numeric value.
            result = result + "-" + UIHelper.GetBloodModeString((BloodMode)countInfo.BloodMode);
            String[] supportModes = ClientServiceOP.Instance.AnalyzerManagerService.GetSupportModes(instrumentType);
            if (supportModes != null && supportModes.Count() > 1)
            {
                result = result + "-" + UIHelper.GetAnalyzeModeString(countInfo.AnalyzeMode);
            }            
            return result;
        }

        /// <summary>
        /// Text that matches neither resource, including null, gives default(SampleMode).
        /// </summary>
        public static SampleMode GetSampleMode(string data)
        {
            var result = default(SampleMode);
            if (data == ResManager.GetStrOrId("IDS_INMODE_AUTO"))
            {
                result = SampleMode.Manual;
            }
            else if (data == ResManager.GetStrOrId("IDS_INMODE"))
            {
                result = SampleMode.Close;
            }
            return result;
        }

        public static QCMaterialSource GetQCMaterialSource(string data)
        {
            // Unknown text falls back to Quavito_BC_6D, not to the enum default.
            var result = QCMaterialSource.Quavito_BC_6D;
            if (data == ResManager.GetStrOrId("IDS_QC_SUBTYPE_OTHER_BR60"))
            {
                result = QCMaterialSource.Other_BR60;
            }
            else if (data == ResManager.GetStrOrId("IDS_QC_SUBTYPE_QUAVITO_BC_6D"))
            {
                result = QCMaterialSource.Quavito_BC_6D;
            }
            else if (data == ResManager.GetStrOrId("IDS_QC_SUBTYPE_QUAVITO_BC_RET"))
            {
                result = QCMaterialSource.Quavito_BC_RET;
            }
            return result;
        }

        /// <summary>
        /// Does a reverse lookup: ModeIdsMap maps mode keys to resource ids, and the first key
        /// whose localized text equals the input is returned. Null or empty input returns "" before
        /// the map is touched.
        /// </summary>
        public static string GetAnalyseMode(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return string.Empty;
            }
            var dicWords = DictionaryServiceOP.AnalyzeModeWords;
            // FirstOrDefault yields null for these string keys when nothing matches, which becomes
            // an empty string below.
            var mode = dicWords.ModeIdsMap.Keys.FirstOrDefault(k => ResManager.GetStrOrId(dicWords.ModeIdsMap[k]) == data);
            if (mode != null)
            {
                return mode;
            }
            return string.Empty;
        }
        #endregion

        public static CountChannelType GetChannelType(string displayName)
        {
            // The first call from here or from GetParamDisplayName builds the shared list; later
            // calls reuse it.
            var crpParamChannelMap = crpParamChannelMapLazy.Value;
            if (crpParamChannelMap == null)
            {
                return CountChannelType.Default;
            }
            // This is an exact, case-sensitive match. Because CRP entries are added before SAA
            // entries, a name shared by Crp1 and Saa1 resolves to Crp1. Unmatched names give Default.
            var channelParam = crpParamChannelMap.FirstOrDefault(p => p.DisplayParamName.Equals(displayName));
            if (channelParam == null)
            {
                return CountChannelType.Default;
            }
            return channelParam.ChannelType;
        }

        /// <summary>
        /// True only for finite values, so zero and negative numbers pass while NaN and both
        /// infinities fail.
        /// </summary>
        public static bool IsDouble(double data)
        {
            var result = true;
            if (double.IsInfinity(data) || double.IsNaN(data))
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// True as soon as any channel holds a non-empty range array; a null or empty dictionary,
        /// or one whose arrays are all null or empty, gives false.
        /// </summary>
        public static bool HasPrevalue(QCParamVariableRangeArr preValues)
        {
            if (preValues == null || preValues.Count <= 0)
            {
                return false;
            }
            var result = false;
            foreach (var preValueArr in preValues)
            {
                if (preValueArr.Value != null && preValueArr.Value.Length > 0)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// When channelInfos is not null, channelIndex must be a valid index, or the indexer throws
        /// before any lookup. A match needs both the channel type, cast from the channel info by
        /// number, and the exact parameter name; for example, a Crp2 channel with parameter P
        /// returns "2  P". Any miss, including Default channels, which the list never holds,
        /// returns paramName unchanged.
        /// </summary>
        public static string GetParamDisplayName(IList<QCChannelInfo> channelInfos, int channelIndex, string paramName)
        {
            if (channelInfos == null || channelInfos[channelIndex] == null)
            {
                return paramName;
            }
            var crpParamChannelMap = crpParamChannelMapLazy.Value;
            if (crpParamChannelMap == null)
            {
                return paramName;
            }
            var channelParam = crpParamChannelMap.FirstOrDefault(p => p.ChannelType == (CountChannelType)channelInfos[channelIndex].Type && p.ParamName.Equals(paramName));
            if (channelParam == null)
            {
                return paramName;
            }
            return channelParam.DisplayParamName;
        }

        /// <summary>
        /// Statuses not listed here fall back to InControl.
        /// </summary>
        public static QCPointStatus ToQCPointStatus(QCPointControlStatus status)
        {
            switch (status)
            {
                case QCPointControlStatus.InControl:
                    return QCPointStatus.InControl;
                case QCPointControlStatus.LostControl:
                    return QCPointStatus.LoseControl;
                case QCPointControlStatus.Invalid:
                    return QCPointStatus.Invalid;
                case QCPointControlStatus.Warning:
                    return QCPointStatus.Warning;
                default:
                    return QCPointStatus.InControl;
            }
        }

        /// <summary>
        /// Each single rule maps to one localized name; unlisted values give an empty string.
        /// </summary>
        public static string GetQCLostRuleTypeStr(QCLostRuleType type)
        {
            switch (type)
            {
                case QCLostRuleType.TwoS1:
                    return ResManager.GetStrOrId("IDS_QC_SINGLE_1_2S");
                case QCLostRuleType.ThreeS1:
                    return ResManager.GetStrOrId("IDS_QC_SINGLE_1_3S");
                case QCLostRuleType.TwoS2:
                    return ResManager.GetStrOrId("IDS_QC_SINGLE_2_2S");
                case QCLostRuleType.OneS3:
                    return ResManager.GetStrOrId("IDS_QC_SINGLE_3_1S");
                case QCLostRuleType.OneS4:
                    return ResManager.GetStrOrId("IDS_QC_SINGLE_4_1S");
                case QCLostRuleType.SevenT:
                    return ResManager.GetStrOrId("IDS_QC_SINGLE_7T");
                case QCLostRuleType.EightX:
                    return ResManager.GetStrOrId("IDS_QC_SINGLE_8X");
                case QCLostRuleType.TenX:
                    return ResManager.GetStrOrId("IDS_QC_SINGLE_10X");
                case QCLostRuleType.TwelveX:
                    return ResManager.GetStrOrId("IDS_QC_SINGLE_12X");
                case QCLostRuleType.R4S:
                    return ResManager.GetStrOrId("IDS_QC_SINGLE__R4S");
                default:
                    return string.Empty;
            }
        }

        public static QCLostRuleCode GetLostControlCode(QCLostRuleCode code)
        {
            var warningCode = QCLostRuleCode.TwoS1;
            // Clears the TwoS1 bits and keeps every other rule bit. Zero in gives zero out.
            return code & ~warningCode;
        }

        /// <summary>
        /// Tests each rule bit in a fixed order and joins the names found with the localized comma.
        /// For example, TwoS1 together with R4S gives the 1-2s name, the separator, then the R4S
        /// name. Zero gives an empty string, and a rule is listed only when all of its bits are
        /// set.
        /// </summary>
        public static string GetQCLostRuleTypeStr(QCLostRuleCode type)
        {
            var separator = ResManager.GetStrOrId("IDS_COMMA");
            var ruleNames = new List<string>();
            if ((type & QCLostRuleCode.TwoS1) == QCLostRuleCode.TwoS1)
            {
                ruleNames.Add(ResManager.GetStrOrId("IDS_QC_SINGLE_1_2S"));
            }
            if ((type & QCLostRuleCode.ThreeS1) == QCLostRuleCode.ThreeS1)
            {
                ruleNames.Add(ResManager.GetStrOrId("IDS_QC_SINGLE_1_3S"));
            }
            if ((type & QCLostRuleCode.TwoS2) == QCLostRuleCode.TwoS2)
            {
                ruleNames.Add(ResManager.GetStrOrId("IDS_QC_SINGLE_2_2S"));
            }
            if ((type & QCLostRuleCode.OneS3) == QCLostRuleCode.OneS3)
            {
                ruleNames.Add(ResManager.GetStrOrId("IDS_QC_SINGLE_3_1S"));
            }
            if ((type & QCLostRuleCode.OneS4) == QCLostRuleCode.OneS4)
            {
                ruleNames.Add(ResManager.GetStrOrId("IDS_QC_SINGLE_4_1S"));
            }
            if ((type & QCLostRuleCode.SevenT) == QCLostRuleCode.SevenT)
            {
                ruleNames.Add(ResManager.GetStrOrId("IDS_QC_SINGLE_7T"));
            }
            if ((type & QCLostRuleCode.EightX) == QCLostRuleCode.EightX)
            {
                ruleNames.Add(ResManager.GetStrOrId("IDS_QC_SINGLE_8X"));
            }
            if ((type & QCLostRuleCode.TenX) == QCLostRuleCode.TenX)
            {
                ruleNames.Add(ResManager.GetStrOrId("IDS_QC_SINGLE_10X"));
            }
            if ((type & QCLostRuleCode.TwelveX) == QCLostRuleCode.TwelveX)
            {
                ruleNames.Add(ResManager.GetStrOrId("IDS_QC_SINGLE_12X"));
            }
            if ((type & QCLostRuleCode.R4S) == QCLostRuleCode.R4S)
            {
                ruleNames.Add(ResManager.GetStrOrId("IDS_QC_SINGLE__R4S"));
            }
            return string.Join(separator, ruleNames);
        }


        /// <summary>
        /// Pairs one channel with one parameter name; the display name is rebuilt on every read,
        /// not stored.
        /// </summary>
        class CRPChannelParam
        {
            private CountChannelType channelType;

            private string paraName = string.Empty;

            public CRPChannelParam(CountChannelType type, string paraName)
            {
                this.channelType = type;
                this.paraName = paraName;
            }

            public CountChannelType ChannelType
            {
                get { return this.channelType; }
            }

            public string ParamName
            {
                get { return this.paraName; }
            }

            public String DisplayParamName
            {
                get
                {
                    // Starts from the raw enum number, so a channel missing from the switch below
                    // keeps that number in its display name.
                    var channelNumber = (int)this.channelType;
                    switch (this.channelType)
                    {
                        case CountChannelType.Default:
                            channelNumber = 0;
                            break;
                        case CountChannelType.Crp1:
                            channelNumber = 1;
                            break;
                        case CountChannelType.Crp2:
                            channelNumber = 2;
                            break;
                        case CountChannelType.Crp3:
                            channelNumber = 3;
                            break;
                        case CountChannelType.Crp4:
                            channelNumber = 4;
                            break;
                        // SAA channels reuse the numbers of Crp1 and Crp2, so the same parameter on
                        // Crp1 and Saa1 gets the same display name.
                        case CountChannelType.Saa1:
                            channelNumber = 1;
                            break;
                        case CountChannelType.Saa2:
                            channelNumber = 2;
                            break;
                    }
                    // The two spaces are part of the key. GetChannelType matches this exact text,
                    // so the format must change in both places together. Example: Crp2 with
                    // parameter P gives "2  P".
                    return string.Format("{0}  {1}", channelNumber, this.paraName);
                }
            }
        }

        /// <summary>
        /// Lazy with a factory and no mode argument builds the list once, and thread-safely, on
        /// first access; later changes to DictionaryServiceOP's CRP or SAA lists are not seen
        /// afterwards.
        /// </summary>
        static Lazy<List<CRPChannelParam>> crpParamChannelMapLazy = new Lazy<List<CRPChannelParam>>(() => CreateCrpParamChannelMap());

        /// <summary>
        /// Adds four entries per CRP parameter (Crp1 to Crp4) and then two per SAA parameter (Saa1
        /// and Saa2), so n CRP and m SAA parameters give 4n + 2m entries in that order.
        /// </summary>
        static List<CRPChannelParam> CreateCrpParamChannelMap()
        {
            var paramChannelMap = new List<CRPChannelParam>();
            var crpParams = DictionaryServiceOP.CrpParams;
            foreach (var crpParam in crpParams)
            {
                paramChannelMap.Add(new CRPChannelParam(CountChannelType.Crp1, DataDictionary.GetParamName(crpParam)));
                paramChannelMap.Add(new CRPChannelParam(CountChannelType.Crp2, DataDictionary.GetParamName(crpParam)));
                paramChannelMap.Add(new CRPChannelParam(CountChannelType.Crp3, DataDictionary.GetParamName(crpParam)));
                paramChannelMap.Add(new CRPChannelParam(CountChannelType.Crp4, DataDictionary.GetParamName(crpParam)));
            }
            var saaParams = DictionaryServiceOP.SaaParams;
            foreach (var saaParam in saaParams)
            {
                paramChannelMap.Add(new CRPChannelParam(CountChannelType.Saa1, DataDictionary.GetParamName(saaParam)));
                paramChannelMap.Add(new CRPChannelParam(CountChannelType.Saa2, DataDictionary.GetParamName(saaParam)));
            }
            return paramChannelMap;
        }        

        #region single channel frame
        /// <summary>
        /// For single channel of module, QCInstrumentInfo stands single channel.
        /// </summary>
        public static QCDetailInstrumentInfo GetFileInstrumentInfo(QCDetailInstrumentInfo info, InstrumentQCChannelType singleQcChannelType)
        {
            // The same object that came in is changed in place and returned, so the caller's
            // instance now carries the new channel type; the type is converted between the two
            // enums by numeric value.
            if (info == null)
            {
                TraceLogger.RecordInfo("QCHelper.GetSingleChannelInstrumentInfo: info is null.");
                return null;
            }
            info.InstrumentQCChannelType = (Quavito.Hematology.CommonTypes.InstrumentQCChannelType)singleQcChannelType;
            return info;
        }

        #endregion

        #region QC_A1c frame

        /// <summary>
        ///  The A1c channel types are the channels S, E and V.
        /// </summary>
        public static bool IsA1cQChannel(InstrumentQCChannelType channelType)
        {
            // None is excluded because HasFlag with a zero value is always true. A combined value
            // such as A1cS with A1cE also passes, since HasFlag only asks that every bit of
            // channelType lie within the A1c mask.
            return channelType != InstrumentQCChannelType.None && (InstrumentQCChannelType.A1cS | InstrumentQCChannelType.A1cE | InstrumentQCChannelType.A1cV).HasFlag(channelType);
        }

        /// <summary>
        /// Blood routine, body fluid and any unlisted channel fall back to the CD analyze mode.
        /// </summary>
        public static string GetDefaultAnalyzeMode(InstrumentQCChannelType channelType)
        {
            switch (channelType)
            {
                case InstrumentQCChannelType.BloodRoutine:
                case InstrumentQCChannelType.BodyFluid:
                    return DictionaryServiceOP.AnalyzeModeWords.CD;
                case InstrumentQCChannelType.CRP:
                    return DictionaryServiceOP.AnalyzeModeWords.CRP;
                case InstrumentQCChannelType.A1cS:
                    return DictionaryServiceOP.AnalyzeModeWords.A1CS;
                case InstrumentQCChannelType.A1cE:
                    return DictionaryServiceOP.AnalyzeModeWords.A1CE;
                case InstrumentQCChannelType.A1cV:
                    return DictionaryServiceOP.AnalyzeModeWords.A1CV;
                default:
                    return DictionaryServiceOP.AnalyzeModeWords.CD;
            }
        }
        /// <summary>
        /// Channel CRP and channel A1c do not support QC source.
        /// </summary>
        public static bool IsSupportQCSouce(InstrumentQCChannelType channelType)
        {
            // Any value containing the CRP bit is rejected, even when other bits are set as well,
            // and so is every value IsA1cQChannel accepts.
            return ((int)channelType & (int)InstrumentQCChannelType.CRP) != (int)InstrumentQCChannelType.CRP && !IsA1cQChannel(channelType);
        }
        /// <summary>
        /// Channel A1c is not support QC SampleID
        /// </summary>
        public static bool IsSupportQCSampleIDDisplay(InstrumentQCChannelType channelType)
        {
            return !IsA1cQChannel(channelType);
        }
        /// <summary>
        /// A1c channels print the instrument name with the channel suffix.
        /// </summary>
        public static string GetPrintInstrumentName(string instrumentName, InstrumentQCChannelType qcChannel, InstrumentType instrumentType)
        {
            if (IsA1cQChannel(qcChannel))
            {
                return InstrumentInfo.GetInstrumentNameWithSuffix(instrumentName, qcChannel, instrumentType);
            }
            return instrumentName;
        }

        /// <summary>
        /// The fixed order used by both sequence methods below; dictionary keys not in this list
        /// are dropped from their results.
        /// </summary>
        private static List<CountChannelType> sequenceCountChannelType = new List<CountChannelType>()
        {
            CountChannelType.Default, CountChannelType.Crp1, CountChannelType.Crp2, CountChannelType.Crp3, CountChannelType.Crp4, CountChannelType.Saa1, CountChannelType.Saa2
        };

        /// <summary>
        /// The order of QCParams by defined order. Keep the pair.
        /// </summary>
        public static List<KeyValuePair<CountChannelType, string[]>> GetSequenceQCParamsPair(QCParamsArr qcParams)
        {
            // A null dictionary gives an empty list; each pair holds the dictionary's own array
            // reference, so the arrays are not copied.
            List<KeyValuePair<CountChannelType, string[]>> result = new List<KeyValuePair<CountChannelType, string[]>>();
            if (qcParams != null)
            {
                foreach (var t in sequenceCountChannelType)
                {
                    if (qcParams.ContainsKey(t))
                    {
                        result.Add(new KeyValuePair<CountChannelType, string[]>(t, qcParams[t]));
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// The order of QCParams by defined order.
        /// </summary>
        public static string[] GetSequenceQCParams(QCParamsArr qcParams)
        {
            // Union removes duplicates and keeps first-seen order across channels. For example,
            // Default {b, c} and Crp1 {a, b} give {b, c, a}. A null array stored under a listed
            // key makes Union throw ArgumentNullException.
            string[] result = new string[] { };
            if (qcParams != null)
            {
                foreach (var t in sequenceCountChannelType)
                {
                    if (qcParams.ContainsKey(t))
                    {
                        result = result.Union(qcParams[t]).ToArray();
                    }
                }
            }
            return result;
        }
        #endregion
    }

    /// <summary>
    /// Holds a reference value and SD as nullable numbers, with CV kept as a string.
    /// </summary>
    public class RefLimitRecord
    {
        public double? RefValue
        {
            get;
            set;
        }

        public double? SDValue
        {
            get;
            set;
        }

        public string CVValue
        {
            get;
            set;
        }
    }

    #region ControlSet : Multiple folder show one correspond to LjWindow / HistoryStatisticWindow

    /// <summary>
    /// Copies identifier, current number and total at construction, so later changes to the source
    /// model or summary do not reach the tag; a null argument throws when its first property is
    /// read.
    /// </summary>
    public class QCSetTag
    {
        public QCSetTag (QCLJSetModel model)
        {
            this.Identifier = model.Identifier;
            this.CurrentNo = model.CurrentNo;
            this.Total = model.Total;
        }

        public QCSetTag(QCSetSummary summary)
        {
            this.Identifier = summary.Identifier;
            this.CurrentNo = summary.CurrentNo;
            this.Total = summary.Total;
        }

        public String Identifier { get; set; }

        public int CurrentNo { get; set; }

        public int Total { get; set; }
    }

    #endregion
}
