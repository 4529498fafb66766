/*
 * Converts values between internal analyzer objects and the text codes of a LIS protocol message.
 * It also looks up protocol codes for alerts, parameters, graphs and third-party scanning results
 * from the encoding tables in encodeSys, filtered by protocolVersion. Parsing helpers turn
 * protocol text into nullable numbers and times, and formatting helpers do the reverse with
 * matching formats. Third-party scanning results go out through virtual hooks that are empty here
 * and can be overridden. The same resultSetID and commentSetID counters are passed by ref through
 * every hook call, so segment numbering carries on from one call to the next.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Globalization;
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.LisServicePlatform;
    using Quavito.Hematology.Utility;


    /// <summary>
    /// LisObjectConvertBase
    /// </summary>
    public partial class LisObjectConvertorBase : ILisObjectConvertor
    {
        /// <summary>
        /// emergencyState2ProtocolMap maps each internal state to a list of protocol codes, and
        /// only the first code in that list is sent out. An unknown state, a null state or an empty
        /// list all give an empty string, so callers never receive null.
        /// </summary>
        internal static string ToProtocolEmergencyState(string emergencyState)
        {
            if (null == emergencyState)
            {
                return string.Empty;
            }

            string result = emergencyState2ProtocolMap.ContainsKey(emergencyState) ? emergencyState2ProtocolMap[emergencyState].FirstOrDefault() : string.Empty;
            return result ?? string.Empty;
        }

        /// <summary>
        /// Works in the opposite direction to ToProtocolEmergencyState, but any code in a state's
        /// list is accepted, not just the first one. The match ignores case, so "x" and "X" resolve
        /// to the same internal state. The first state in the map's enumeration order whose list
        /// holds the code wins. An empty string means the code matched no list.
        /// </summary>
        internal static string ToInternalEmergencyState(string emergencyStateProtocol)
        {
            foreach (KeyValuePair<string, List<string>> keyValuePair in emergencyState2ProtocolMap)
            {
                string emergencyState = keyValuePair.Key;
                List<string> protocolEmergencyStates = keyValuePair.Value;
                if (protocolEmergencyStates.Any(e => 0 == string.Compare(e, emergencyStateProtocol, true)))
                {
                    return emergencyState;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds up to four remark lines in a fixed order: user, WBC, RBC, then PLT. The lines are
        /// joined with Environment.NewLine, and the result is empty when nothing was added.
        /// </summary>
        protected static string JoinProtocolScanningRemarks(ThirdPartyScanningCommToLisInfo thirdPartyScanningCommToLisInfo)
        {
            if (null == thirdPartyScanningCommToLisInfo)
            {
                return string.Empty;
            }

            var userCircumstance = new List<string>();
            CheckAndAddComment(userCircumstance, ToProtocolScanningRemark("User comments", thirdPartyScanningCommToLisInfo.ResultComment));

            // A missing WBC result is replaced by a freshly constructed one, so its Remark is read
            // from a default object and the null check does not stop the later sections. The RBC
            // and PLT blocks below do the same.
            AnalyzerThirdPartyScanningWbcResult thirdPartyScanningWbcResult = thirdPartyScanningCommToLisInfo.ThirdPartyScanningWbcResult;
            if (null == thirdPartyScanningWbcResult)
            {
                thirdPartyScanningWbcResult = new AnalyzerThirdPartyScanningWbcResult();
            }
            CheckAndAddComment(userCircumstance, ToProtocolScanningRemark("WBC comments", thirdPartyScanningWbcResult.Remark));

            AnalyzerThirdPartyScanningRbcResult thirdPartyScanningRbcResult = thirdPartyScanningCommToLisInfo.ThirdPartyScanningRbcResult;
            if (null == thirdPartyScanningRbcResult)
            {
                thirdPartyScanningRbcResult = new AnalyzerThirdPartyScanningRbcResult();
            }
            CheckAndAddComment(userCircumstance, ToProtocolScanningRemark("RBC comments", thirdPartyScanningRbcResult.Remark));

            AnalyzerThirdPartyScanningPltResult thirdPartyScanningPltResult = thirdPartyScanningCommToLisInfo.ThirdPartyScanningPltResult;
            if (null == thirdPartyScanningPltResult)
            {
                thirdPartyScanningPltResult = new AnalyzerThirdPartyScanningPltResult();
            }
            CheckAndAddComment(userCircumstance, ToProtocolScanningRemark("PLT comments", thirdPartyScanningPltResult.Remark));

            if (0 < userCircumstance.Count())
            {
                return string.Join(Environment.NewLine, userCircumstance);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Only case tells SignificantlyDecreased ("L") from Decreased ("l"), so the receiving side
        /// must compare these codes case-sensitively. Any other level gives an empty string.
        /// </summary>
        protected static string ToProtocolScanningPLTConcentrationLVL(PLTConcentrationLevelType concentrationLVL)
        {
            switch (concentrationLVL)
            {
                case PLTConcentrationLevelType.Decreased:
                    return "l";
                case PLTConcentrationLevelType.SignificantlyDecreased:
                    return "L";
                case PLTConcentrationLevelType.Normal:
                    return "N";
                case PLTConcentrationLevelType.Increased:
                    return "h";
                default:
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Handles the attributes shared by all sample records. It returns true when id is one of
        /// them, so the caller can skip its own handling, and false when the id is left for another
        /// reader. When it returns false, none of the passed objects has been changed.
        /// </summary>
        protected static bool ReadCommonAttributes(AnalyseInfo analyzeInfo, SampleInfo sampleInfo,
                                            ReportObservationInfo reportObservationInfo, PatientInfo patientInfo,
                                            SampleExpandInfo sampleExpandInfo, string id, string value)
        {
            switch (id)
            {
                // TryGetKey does a reverse lookup: the protocol text is matched against the
                // dictionary values and the key is returned. Text that is not recognised gives
                // default(TKey), not an exception.
                case AttributeTakeMode:
                    analyzeInfo.SampleMode = TryGetKey(sampleModeConsts, value);
                    break;
                case AttributeBloodMode:
                    analyzeInfo.BloodMode = TryGetKey(bloodModeConsts, value);
                    break;
                case AttributeAnalyzeMode:
                    analyzeInfo.AnalyseMode = ToAnalyzeMode(value, IsNeedAdjustLisAnalyzeMode());
                    break;
                case AttributeRefgroup:
                    sampleInfo.RefGroup = value;
                    break;
                case AttributeRemark:
                    reportObservationInfo.Remark = value;
                    break;
                case AttributeProjectType:
                    sampleInfo.ItemType = TryGetKey(projectTypeConsts, value);
                    break;
                case AttributeRecheckFlag:
                    // Only an exact, case-sensitive "T" sets the recheck flag. Any other text,
                    // including "t" or an empty string, clears it.
                    sampleInfo.IsSuggestRecheck = value == "T";
                    break;
               // The three custom attributes are accepted but ignored. They still return true, so
               // the caller treats them as handled and does not report them as unknown.
               case AttributeCustom1:
                    break;
                case AttributeCustom2:
                    break;
                case AttributeCustom3:
                    break;
                case AttributeShelfNo:
                    int rackID;
                     // Parsed with current-culture separators. Text that is not numeric sets
                     // RackID to null instead of keeping any earlier value. For example, "12"
                     // gives 12 and "" gives null.
                     analyzeInfo.RackID = int.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out rackID) ? rackID : (int?)null;
                    break;
               case AttributeTubeNo:
                    int tubeNo;
                    analyzeInfo.TubeID = int.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out tubeNo) ? tubeNo : (int?)null;
                    break;
               case AttributeInstrumentName:
                    analyzeInfo.InstrumentName = value;
                    break;
                case AttributeSerialNumber:
                    sampleInfo.SerialNumber = value;
                    break;
                case AttributeLisTestID:
                    sampleExpandInfo.LisTestID = value;
                    break;
                default:
                      return false;
            }

            return true;
        }

        /// <summary>
        /// Quality-control counterpart of ReadCommonAttributes. It follows the same contract: true
        /// means the id was consumed, and false means nothing was written to result.
        /// </summary>
        protected static bool ReadQCCommonAttributes(LisQCResult result,
                string id, string value, ILisMsgSegment record)
        {
            switch (id)
            {
                case AttributeTakeMode:
                    result.QualityInfo.SampleMode = TryGetKey(sampleModeConsts, value);
                    break;
                case AttributeBloodMode:
                    result.QualityInfo.BloodMode = TryGetKey(bloodModeConsts, value);
                    break;
                case AttributeAnalyzeMode:
                    result.QualityInfo.AnalyseMode = ToAnalyzeMode(value, IsNeedAdjustLisAnalyzeMode());
                    break;
                case AttributeQcLevel:
                    result.QualityInfo.Level = TryGetKey(materialLevel, value);
                    break;
                case AttributeInstrumentName:
                    result.QualityInfo.InstrumentId = value;
                    break;
                case AttributeQcFileNo:
                    result.QualityInfo.FileNo = value;
                    break;
                case AttributeQcLotNo:
                    result.QualityInfo.LotNo = value;
                    break;
                case AttributeQcTestDateModifyFlag:
                    // Only an exact "E" marks the date as edited. Any other value, including
                    // lowercase "e", sets the flag to false.
                    result.ResultInfo.IsTestDateActiveEdited = value == "E";
                    break;
                case AttributeQcTestTimeModifyFlag:
                    result.ResultInfo.IsTestTimeActiveEdited = value == "E";
                    break;
                case AttributeQcValidDate:
                    // This case ignores value and reads field 4 of the record as a DateTime. If
                    // that read fails, ValidDateTime becomes null rather than DateTime.MinValue.
                    DateTime dt = DateTime.MinValue;
                    bool bDtAvailable = record.TryGetField(4, out dt);
                    result.QualityInfo.ValidDateTime = bDtAvailable ? dt : new DateTime?();
                    break;
                default:
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Returns an empty string for a missing value. The digits follow the current culture.
        /// </summary>
        protected static string ToIntText(int? value)
        {
            if (value.HasValue)
            {
                return value.Value.ToString(CultureInfo.CurrentCulture);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns null on any parse failure, including null, empty or out-of-range text.
        /// NumberStyles.Any allows leading and trailing whitespace, signs and current-culture
        /// separators.
        /// </summary>
        protected static int? ToInt(string text)
        {
            int result = 0;
            if (!int.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out result))
            {
                return null;
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// Uses the current culture, so whether "," or "." is read as the decimal point depends on
        /// the machine's settings. Unparseable text gives null.
        /// </summary>
        protected static double? ToDouble(string text)
        {
            double result = 0;
            if (!double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out result))
            {
                return null;
            }
            else
            {
                return result;
            }
        }

        protected static double? ToDoubleWithInvariantCulture(string text)
        {
            double result = 0;
            if (!double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
            {
                return null;
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// text must not be null, because PadRight is called on it directly. Short input is padded
        /// with trailing zeros to the 14-digit yyyyMMddHHmmss layout. For example, an 8-digit
        /// date-only value gets "000000" appended and parses as midnight of that day. Anything that
        /// still does not fit the pattern gives null.
        /// </summary>
        protected static DateTime? ToDateTime(string text)
        {
            DateTime result = DateTime.MinValue;
            text = text.PadRight(14, '0');
            if (!DateTimeHelper.TryParseExact(text, "yyyyMMddHHmmss", DateTimeFormatInfo.CurrentInfo, DateTimeStyles.None, out result))
            {
                return null;
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// Uses the same 14-digit pattern that ToDateTime parses, so a formatted value reads back
        /// to the same second. Fractions of a second are dropped.
        /// </summary>
        protected static string ToDateTimeText(DateTime? time)
        {
            if (!time.HasValue)
            {
                return string.Empty;
            }
            else
            {
                return time.Value.ToString("yyyyMMddHHmmss", DateTimeFormatInfo.CurrentInfo);
            }
        }

        protected static string ToDateText(DateTime? time)
        {
            if (!time.HasValue)
            {
                return string.Empty;
            }
            else
            {
                return time.Value.ToString("yyyyMMdd", DateTimeFormatInfo.CurrentInfo);
            }
        }

        /// <summary>
        /// A missing value gives null here, not the empty string that ToIntText, ToDateTimeText and
        /// ToDateText return. Callers must check for null before using the text.
        /// </summary>
        protected static string ToDoubleText(double? value)
        {
            if (value.HasValue)
            {
                return value.Value.ToString(CultureInfo.CurrentCulture);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns defaultValue for any key that is absent. A null key still makes Dictionary throw
        /// ArgumentNullException.
        /// </summary>
        protected static TValue TryGetValue<TKey, TValue>(Dictionary<TKey, TValue> map, TKey key, TValue defaultValue)
        {
            var value = defaultValue;
            if (!map.TryGetValue(key, out value))
            {
                return defaultValue;
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Searches the keys one by one, comparing each stored value with Equals, and returns the
        /// first match in enumeration order. If several keys share the same value, only the first
        /// is reachable. Every stored value must be non-null, because Equals is called on it.
        /// </summary>
        protected static TKey TryGetKey<TKey, TValue>(Dictionary<TKey, TValue> map, TValue value, TKey defaultRetValue = default(TKey))
        {
            foreach (var key in map.Keys)
            {
                if (map[key].Equals(value))
                {
                    return key;
                }
            }

            return defaultRetValue;
        }

        /// <summary>
        /// Splits at the first "/" only. For example, "X/Y/Z" gives className "X" and attributeName
        /// "Y/Z", and "X/" gives an empty attributeName. Text with no "/" throws
        /// InvalidOperationException, so callers must pass the combined group/attribute form.
        /// </summary>
        protected static void GenerateGraphAttributeName(string internalAttribute, out string className, out string attributeName)
        {
            className = string.Empty;
            attributeName = string.Empty;

            int separatorPos = internalAttribute.IndexOf("/");
            if (separatorPos < 0)
            {
                throw new InvalidOperationException("Invalid internal attribute.");
            }

            className = internalAttribute.Substring(0, separatorPos);
            attributeName = internalAttribute.Substring(separatorPos + 1, internalAttribute.Length - separatorPos - 1);
        }

        /// <summary>
        /// Null text or malformed Base64 is logged and turned into a null result, so callers must
        /// check for null. Other exceptions are not caught here.
        /// </summary>
        protected static byte[] TryFromBase64String(ILisLogger logger, string text)
        {
            try
            {
                return Convert.FromBase64String(text);
            }
            catch (ArgumentNullException e)
            {
                LisRecorder.RecordInfo(logger, e);
                return null;
            }
            catch (FormatException e)
            {
                LisRecorder.RecordInfo(logger, e);
                return null;
            }
        }

        /// <summary>
        /// 兼容老版PLT报偏低告警信息箭头flag
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        protected static BitArray CorrectAlerts(BitArray src)
        {
            // Works on a copy, so the caller's array is not changed. Bit 47 is only ever set here,
            // never cleared. src needs at least 28 bits, and at least 48 when bit 27 is set, or
            // BitArray throws ArgumentOutOfRangeException.
            BitArray newAlerts = new BitArray(src);

            if (newAlerts.Get(27))
            {
                newAlerts.Set(47, true);
            }

            return newAlerts;
        }

        /// <summary>
        /// A non-empty id is returned unchanged. A null or empty id is replaced by
        /// CorrectSampleIdFlag followed by the current time down to milliseconds.
        /// </summary>
        protected string CorrectSampleId(string src)
        {
            if (!String.IsNullOrEmpty(src))
            {
                return src;
            }
            return CorrectSampleIdFlag + DateTimeHelper.Now.ToString("yyyyMMddHHmmssfff");
        }

        /// <summary>
        /// Gives a one-element array holding the high/low flag text, or an empty array when
        /// HighLowAlarmHelper returns no text. The result is never null.
        /// </summary>
        protected static string[] GenerateFlags(CustomParamObject para)
        {
            if (para == null)
            {
                throw new ArgumentNullException("para");
            }

            HighLowAlaram highLowFlag = ParamCalService.CalParamHighLowFlag(para);

            string flagValue = HighLowAlarmHelper.GetText(highLowFlag);
            if(!string.IsNullOrEmpty(flagValue))
            {
                return new string[]
                {
                 flagValue
                };
            }

            return new string[0];
        }

        /// <summary>
        /// Empty in this class. An override emits the segments for one cell category and can
        /// advance resultSetID and commentSetID, because both are passed by ref.
        /// </summary>
        protected virtual void AddThirdPartyScanningCellCategorySegmentIsoImpl(string cellCategoryType,
            ThirdPartyScanningCellCategoryMeasurement measurement, string signOperaror,
            DateTime? signTime, LisMessage msg, List<ILisMsgSegment> segments,
            ref int resultSetID, ref int commentSetID)
        {
            //no impl
        }

        /// <summary>
        /// Empty in this class. An override emits a single confirmation segment that stands in for
        /// a whole WBC, RBC or PLT result.
        /// </summary>
        protected virtual void AddThirdPartyScanningResultConfirmedSegmentIsoImpl(
            string attributeConfirmedName, string signOperaror, DateTime? signTime,
            LisMessage msg, List<ILisMsgSegment> segments, ref int resultSetID)
        {
            //no impl
        }

        /// <summary>
        /// Empty in this class. Called once for each non-null RBC morphology entry, and only
        /// resultSetID is passed in.
        /// </summary>
        protected virtual void AddThirdPartyScanningMophologySegmentIsoImpl(string mophologyType,
            ThirdPartyScanningMophology mophology, string signOperaror, DateTime? signTime,
            LisMessage msg, List<ILisMsgSegment> segments, ref int resultSetID)
        {
            //no impl
        }

        /// <summary>
        /// Empty in this class. Called only for a PLT result that is not confirmed, with its
        /// BasicInfo.
        /// </summary>
        protected virtual void AddThirdPartyScanningPLTBaicInfoSegmentIsoImpl(
            ThirdPartyScanningPLTMophologyBasicInfo pLTMophologyBasicInfo, string signOperaror,
            DateTime? signTime, LisMessage msg, List<ILisMsgSegment> segments, ref int resultSetID)
        {
            //no impl
        }

        /// <summary>
        /// Sends WBC, then RBC, then PLT through the hooks above, threading the same counters
        /// through all three. The numbering therefore continues across the three sections in that
        /// order. A null result in any section is skipped by its own helper.
        /// </summary>
        protected void AddThirdPartyScanningParamsCommInfoIsoImpl(ThirdPartyScanningCommToLisInfo thirdPartyScanningCommToLisInfo,
                LisMessage msg, List<ILisMsgSegment> segments, ref int resultSetID, ref int commentSetID)
        {
            if (null == thirdPartyScanningCommToLisInfo)
            {
                return;
            }

            string signOperaror = thirdPartyScanningCommToLisInfo.SignOperator;
            DateTime? signTime = thirdPartyScanningCommToLisInfo.SignTime;

            AddThirdPartyScanningWBCInfoSegmentIsoImpl(thirdPartyScanningCommToLisInfo.ThirdPartyScanningWbcResult,
                    signOperaror, signTime, msg, segments, ref resultSetID, ref commentSetID);
            AddThirdPartyScanningRBCInfoSegmentIsoImpl(thirdPartyScanningCommToLisInfo.ThirdPartyScanningRbcResult,
                    signOperaror, signTime, msg, segments, ref resultSetID, ref commentSetID);
            AddThirdPartyScanningPLTInfoSegmentIsoImpl(thirdPartyScanningCommToLisInfo.ThirdPartyScanningPltResult,
                    signOperaror, signTime, msg, segments, ref resultSetID, ref commentSetID);
        }

        /// <summary>
        /// Returns an empty string for a channel that is not in countChannelStrMap.
        /// </summary>
        protected string GetCountChannelStr(CountChannelType countChannel)
        {
            return countChannelStrMap.ContainsKey(countChannel) ? countChannelStrMap[countChannel] : "";
        }

        private void AddThirdPartyScanningWBCInfoSegmentIsoImpl(
            AnalyzerThirdPartyScanningWbcResult thirdPartyScanningWbcResult,
            string signOperaror, DateTime? signTime, LisMessage msg,
            List<ILisMsgSegment> segments, ref int resultSetID, ref int commentSetID)
        {
            if (null == thirdPartyScanningWbcResult)
            {
                return;
            }

            // Confirm
            if (thirdPartyScanningWbcResult.IsConfirmResult)
            {
                // A confirmed result produces only the confirmation segment. The return below
                // skips the per-category segments completely.
                AddThirdPartyScanningResultConfirmedSegmentIsoImpl(
                        AttributeWBCConfirm, signOperaror, signTime,
                         msg, segments, ref resultSetID);
                return;
            }

            // Null category entries are skipped. Each remaining category can consume result and
            // comment set IDs.
            foreach (AnalyzerThirdPartyScanningCellCategory category in thirdPartyScanningWbcResult.Categories)
            {
                if (null != category)
                {
                    AddThirdPartyScanningCellCategorySegmentIsoImpl(category.Type, category.Measurement,
                            signOperaror, signTime, msg, segments, ref resultSetID, ref commentSetID);
                }
            }
        }

        private void AddThirdPartyScanningRBCInfoSegmentIsoImpl(
            AnalyzerThirdPartyScanningRbcResult thirdPartyScanningRbcResult,
            string signOperaror, DateTime? signTime, LisMessage msg,
            List<ILisMsgSegment> segments, ref int resultSetID, ref int commentSetID)
        {
            if (null == thirdPartyScanningRbcResult)
            {
                return;
            }

            // Confirm
            if (thirdPartyScanningRbcResult.IsConfirmResult)
            {
                // As for WBC, a confirmed RBC result sends only its confirmation segment and none
                // of its morphology entries.
                AddThirdPartyScanningResultConfirmedSegmentIsoImpl(
                        AttributeRBCConfirm, signOperaror, signTime,
                         msg, segments, ref resultSetID);
                return;
            }

            foreach (ThirdPartyScanningMophology mophology in thirdPartyScanningRbcResult.Mophologies)
            {
                if (null != mophology)
                {
                    // commentSetID is not passed to the morphology hook, so these segments cannot
                    // advance the comment counter.
                    AddThirdPartyScanningMophologySegmentIsoImpl(mophology.Type, mophology,
                            signOperaror, signTime, msg, segments, ref resultSetID);
                }
            }
        }

        private void AddThirdPartyScanningPLTInfoSegmentIsoImpl(AnalyzerThirdPartyScanningPltResult thirdPartyScanningPltResult,
            string signOperaror, DateTime? signTime, LisMessage msg,
            List<ILisMsgSegment> segments, ref int resultSetID, ref int commentSetID)
        {
            if (null == thirdPartyScanningPltResult)
            {
                return;
            }
            // Confirm
            if (thirdPartyScanningPltResult.IsConfirmResult)
            {
                // As for WBC, a confirmed PLT result sends only its confirmation segment and skips
                // the basic-info segment.
                AddThirdPartyScanningResultConfirmedSegmentIsoImpl(
                        AttributePLTConfirm, signOperaror, signTime,
                         msg, segments, ref resultSetID);
                return;
            }

            AddThirdPartyScanningPLTBaicInfoSegmentIsoImpl(thirdPartyScanningPltResult.BasicInfo, signOperaror, signTime, msg, segments, ref resultSetID);
        }

        /// <summary>
        /// Returns false when the list is empty or holds a single empty string. With two or more
        /// entries, even empty ones are kept and joined. For example, ["a","","b"] gives "a", ""
        /// and "b" on three lines and returns true.
        /// </summary>
        protected bool GetFullAuditMessages(List<string> auditMessages, out string auditMsg)
        {
            auditMsg = string.Empty;
            if (0 == auditMessages.Count || (1 == auditMessages.Count && string.IsNullOrEmpty(auditMessages[0])))
            {
                return false;
            }

            auditMsg = auditMessages[0];

            for (var i = 1; i < auditMessages.Count; i++)
            {
                auditMsg += Environment.NewLine + auditMessages[i];
            }

            return true;
        }

        /// <summary>
        /// Unlike GetFullAuditMessages, this accepts a null list and returns false for it. A single
        /// empty entry still returns true, with an empty msg.
        /// </summary>
        protected bool GetFullMessages(List<string> messages, out string msg)
        {
            msg = string.Empty;
            if (null == messages || 0 == messages.Count)
            {
                return false;
            }

            msg = string.Join(Environment.NewLine, messages);
            return true;
        }

        /// <summary>
        /// To detect whether implied RBC VHF & RBC SCT graph data is acquired.
        /// </summary>
        /// <param name="graphDataType"></param>
        /// <returns></returns>
        protected bool GetRbcVhfAndRbcSctFlag(List<GraphDataType> graphDataType)
        {
            if (null == graphDataType)
            {
                throw new ArgumentNullException("GraphDataType");
            }

            // Either graph type on its own is enough to return true.
            return graphDataType.Contains(GraphDataType.RbcVhf) || graphDataType.Contains(GraphDataType.RbcSct);
        }

        protected LisCodeElement CheckAndGetAlertCode(AbnormalAlert alert)
        {
            // Finds the attribute name by reverse lookup on the alert, taking the first match in
            // key order. No match leaves attributeName null, so attribute is null as well.
            string attributeName = alertAttributes.Keys.FirstOrDefault(k => alertAttributes[k].Alert == alert);
            ProtocolAbnormalAlertAttribute attribute = string.IsNullOrEmpty(attributeName) ? null : alertAttributes[attributeName];
            // The alert is sent only if at least one of its listed versions passes
            // LisProtocolWords.IsVersionAbove against the current protocolVersion. Otherwise the
            // caller gets null and leaves the alert out.
            if (attribute == null
                || !attribute.ProtocolVersions.Any(v => LisProtocolWords.IsVersionAbove(protocolVersion, v)))
            {
                return null;
            }

            return this.encodeSys.Alerts[attributeName];
        }

        /// <summary>
        /// Several attribute names can map to the same internal parameter, so this can return more
        /// than one code. Codes that are null are dropped, and duplicates are removed using
        /// LisCodeEqualityComparer. The query is deferred, so protocolVersion and encodeSys are
        /// read when the result is enumerated, not when this method is called.
        /// </summary>
        protected IEnumerable<LisCodeElement> CheckAndGetParamCodes(string innerParamID)
        {
            var retriedAttributes = from k in paramAttributes.Keys
                                    where paramAttributes[k].ParamName == innerParamID
                                    && paramAttributes[k].ProtocolVersions.Any(v => LisProtocolWords.IsVersionAbove(protocolVersion, v))
                                    select k;
            var retriedCodes = from n in retriedAttributes
                               select this.encodeSys.Parameters[n];
            return (from c in retriedCodes
                    where c != null
                    select c).Distinct(LisCodeEqualityComparer.Instance);
        }

        protected LisCodeElement GetScanningParamCodes(string scanningParam, ThirdPartyScanningResultMeasureType measureType)
        {
            LisCodeElement matrixCode = null;
            // Takes the first attribute whose scanning parameter name and measure type both match,
            // then looks up its code by the attribute key.
            var retriedScanningParams = scanningParamAttributes.FirstOrDefault(attribute => attribute.Value.ScanningParamName == scanningParam && attribute.Value.ScanningResultMeasureType == measureType);
            if (!this.encodeSys.ScanningParams.TryGetElement(retriedScanningParams.Key, out matrixCode))
            {
                return null;
            }

            return matrixCode;
        }

        protected LisCodeElement GetScanningAttributeCode(string scanningAttribute)
        {
            LisCodeElement commentCode = null;
            if (!this.encodeSys.ScanningCommentAttributes.TryGetElement(scanningAttribute, out commentCode))
            {
                return null;
            }

            return commentCode;
        }

        /// <summary>
        /// internalAttributeName must have the "group/attribute" form. If it has no "/",
        /// GenerateGraphAttributeName throws InvalidOperationException. The method returns null
        /// when the histogram group is unknown; otherwise it returns whatever TryGetElement leaves
        /// in result for the attribute.
        /// </summary>
        protected LisCodeElement GetHistCode(string internalAttributeName)
        {
            string histName;
            string histAttribute;
            GenerateGraphAttributeName(internalAttributeName, out histName, out histAttribute);

            EncodeElements histElements = null;
            this.encodeSys.TryGetHist(histName, out histElements);
            if (histElements == null)
            {
                return null;
            }

            LisCodeElement result = null;
            histElements.TryGetElement(histAttribute, out result);
            return result;
        }

        /// <summary>
        /// Scatter counterpart of GetHistCode, with the same "group/attribute" requirement and the
        /// same null result when the group is unknown.
        /// </summary>
        protected LisCodeElement GetScatterCode(string internalAttributeName)
        {
            string scatterName;
            string scatterAttribute;
            GenerateGraphAttributeName(internalAttributeName, out scatterName, out scatterAttribute);

            EncodeElements scatterElements = null;
            this.encodeSys.TryGetScatter(scatterName, out scatterElements);
            if (scatterElements == null)
            {
                return null;
            }

            LisCodeElement result = null;
            scatterElements.TryGetElement(scatterAttribute, out result);
            return result;
        }

        /// <summary>
        /// Adds the segments in list order and stops at the first one that msg.Add rejects. This
        /// method does not remove the segments added before that point.
        /// </summary>
        protected bool TryAddSegments(LisMessage msg, IList<ILisMsgSegment> segments)
        {
            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }

            if (segments == null)
            {
                throw new ArgumentNullException("segments");
            }

            ILisMsgSegment segTemp = null;
            bool isSuccess = false;
            try
            {
                foreach (ILisMsgSegment seg in segments)
                {
                    segTemp = seg;
                    if (!msg.Add(segTemp))
                    {
                        return false;
                    }
                }

                isSuccess = true;

                return true;
            }
            finally
            {
                // isSuccess is still false after a rejection or after any exception, so the
                // failure is logged here. segTemp names the segment being added at that moment. An
                // exception still propagates after logging.
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(this.Logger, "LisObjectConvertorBase.TryAddSegments:fail, msg is {0}, segments is {1}, segTemp is {2}, isSuccess is {3}.", msg, segments, segTemp, isSuccess);
                }
            }
        }

        /// <summary>
        /// Copies segments by index from 0 up to msg.Count - 1. If any index cannot be read, the
        /// whole result is null rather than a partial list.
        /// </summary>
        protected List<ILisMsgSegment> GetsSegments(LisMessage msg)
        {
            if (msg == null)
            {
                throw new ArgumentNullException("msg");
            }

            int msgCount = 0;
            int i = 0;
            bool tryGetValueRes = false;
            bool isSuccess = false;
            try
            {
                msgCount = msg.Count;
                List<ILisMsgSegment> list = new List<ILisMsgSegment>();

                for (i = 0; i < msg.Count; i++)
                {
                    ILisMsgSegment segment = null;
                    tryGetValueRes = msg.TryGetValue(i, out segment);
                    if (!tryGetValueRes)
                    {
                        return null;
                    }

                    list.Add(segment);
                }

                isSuccess = true;

                return list;
            }
            finally
            {
                // Runs for a failed lookup and for any exception. The logged count and index show
                // how far the copy got before it stopped.
                if (!isSuccess)
                {
                    LisRecorder.RecordInfo(logger, "LisObjectConvertorBase.GetsSegments:fail, msg is {0}, count is {1}, index is {2}, tryGetValueRes is {3}, isSuccess is {4}.",
                        msg, msgCount, i, tryGetValueRes, isSuccess);
                }
            }
        }
    }
}
