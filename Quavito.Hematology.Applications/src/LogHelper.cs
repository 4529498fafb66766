/*
 * Builds the localized text that goes into user log entries: the operator name, the user's access
 * level, item-type names, and descriptions of a sample-ID change or a re-examination command. Each
 * overload that takes a context first fetches the logged-in UserInfo and then applies the same
 * rule as the UserInfo overload. All display text comes from ResManager resource ids. The methods
 * that take an object return an empty string or 0 on null instead of throwing, except
 * GetReexamCmdString, which dereferences its arguments directly.
 */
using Quavito.Hematology.Libcommport;
using Quavito.Hematology.CommonTypes;
using System.Text;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// LogApp相关字符串获取
    /// </summary>
    static class LogHelper
    {
        /// <summary>
        /// 获取当前操作者字符串，供做log用，
        /// 格式为 操作者帐号(签名)，
        /// 其中“操作者帐号”在游客模式下为“游客”
        /// 当没有签名时留空
        /// </summary>
        /// <returns>操作者字符串</returns>
        public static string GetOperatorStr(ClientServiceProviderContextBase context)
        {
            // A null context or no logged-in user gives an empty string rather than an error.
            if (context != null)
            {
                UserInfo info = context.GetsCurrentLoginUserInfo();
                if (info != null)
                {
                    // Guests are shown by a fixed resource string instead of their account name;
                    // for example, a user named admin with signature AB becomes "admin(AB)", and
                    // without a signature just "admin".
                    string operatorName = info.Guest ?
                        ResManager.GetStrOrId("IDS_OPERATOR_NAME_IN_LOG")
                        : info.UserName;
                    if (!string.IsNullOrEmpty(info.Signature))
                    {
                        return string.Format("{0}({1})",
                            operatorName, info.Signature);
                    }

                    return operatorName;
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// 获取当前操作者字符串，供做log用，
        /// 格式为 操作者帐号(签名)，
        /// 其中“操作者帐号”在游客模式下为“游客”
        /// 当没有签名时留空
        /// </summary>
        /// <returns>操作者字符串</returns>
        public static string GetOperatorStr(UserInfo info)
        {
            // Same rule as the context overload, for callers that already hold the UserInfo; a
            // null user gives an empty string.
            if (info != null)
            {
                string operatorName = info.Guest ?
                    ResManager.GetStrOrId("IDS_OPERATOR_NAME_IN_LOG")
                        :
                        info.UserName;
                if (!string.IsNullOrEmpty(info.Signature))
                {
                    return string.Format("{0}({1})",
                        operatorName, info.Signature);
                }

                return operatorName;
            }

            return string.Empty;
        }
        /// <summary>
        /// 获取用户级别，
        /// 通常通过它来判断是否超级管理员
        /// </summary>
        /// <returns>用户级别</returns>
        public static int GetAccessLevel(UserInfo info)
        {
            if (info != null)
            {
                // The level is the numeric value of the role enum; a null user maps to 0, the same
                // value the context overload returns.
                return (int)info.Role;
            }

            return 0;
        }

        /// <summary>
        /// 获取用户级别，
        /// 通常通过它来判断是否超级管理员
        /// </summary>
        /// <returns>用户级别</returns>
        public static int GetAccessLevel(ClientServiceProviderContextBase context)
        {
            // Level 0 is returned both when there is no context and when nobody is logged in.
            if (context != null)
            {
                UserInfo info = context.GetsCurrentLoginUserInfo();
                if (info != null)
                {
                    return (int)info.Role;
                }
            }

            return 0;
        }

        /// <summary>
        /// 获取Item类型的字符串
        /// </summary>
        /// <param name="itemType">Item类型</param>
        /// <returns>Item类型的字符串</returns>
        public static string GetItemTypeString(ItemType itemType)
        {
            // None and any value without a case both give an empty string, so an unrecognized type
            // adds no text to the log.
            switch (itemType)
            {
                case ItemType.None:
                    return string.Empty;
                case ItemType.Blood:
                    return ResManager.GetStrOrId("IDS_ITEMTYPE_BLOOD");
                case ItemType.BodyFluid:
                    return ResManager.GetStrOrId("IDS_ITEMTYPE_BODYFLUID");
            }
            return string.Empty;
        }
        /// <summary>
        /// 获取Item类型的字符串
        /// </summary>
        /// <param name="itemType">Item类型</param>
        /// <returns>Item类型的字符串</returns>
        public static string GetItemTypeString(CommportGenericNativeDefine.SampleItemType itemType)
        {
            // Mirrors the ItemType overload for the native sample item type, with the same empty
            // result for NONE and for unknown values.
            switch (itemType)
            {
                case CommportGenericNativeDefine.SampleItemType.SAMPLE_ITEM_TYPE_NONE:
                    return string.Empty;
                case CommportGenericNativeDefine.SampleItemType.SAMPLE_ITEM_TYPE_BLOOD:
                    return ResManager.GetStrOrId("IDS_ITEMTYPE_BLOOD");
                case CommportGenericNativeDefine.SampleItemType.SAMPLE_ITEM_TYPE_BODYFLUID:
                    return ResManager.GetStrOrId("IDS_ITEMTYPE_BODYFLUID");
            }
            return string.Empty;
        }
        /// <summary>
        /// 获取修改样本编号的字符串
        /// </summary>
        /// <param name="sampleInfo">样本标识信息</param>
        /// <param name="analyzeInfo">分析相关信息</param>
        /// <returns>修改样本编号的字符串</returns>
        public static string GetModifySampleIDString(SampleInfo sampleInfo, AnalyseInfoBase analyzeInfo)
        {
            // If either argument is null, the result is an empty string.
            if (null == sampleInfo || null == analyzeInfo)
            {
                return string.Empty;
            }
            // An ID that SampleDataHelper rates invalid is returned as it is, without the
            // bracketed detail.
            if (SampleDataHelper.IsSampleInvalid(sampleInfo.SampleID))
            {
                return sampleInfo.SampleID;
            }
            // The resource format receives five values in order: sample ID, analysis time,
            // item-type text, tube position and the localized analysis mode; the result is wrapped
            // in square brackets.
            return "[" + string.Format(ResManager.GetStrOrId("IDS_LOG_REVISE_TESTITEM"), sampleInfo.SampleID, analyzeInfo.AnalyseTime, GetItemTypeString(sampleInfo.ItemType), analyzeInfo.GetTubePosString(), ResManager.GetStrOrId(AnalyzeModeWords.GetIds(analyzeInfo.AnalyseMode))) + "]";
        }
        /// <summary>
        /// 获取复检指令的字符串
        /// </summary>
        /// <param name="testItems">样本待检项目</param>
        /// <param name="sampleInfo">样本标识信息</param>
        /// <param name="position">样本位置</param>
        /// <returns>复检指令的字符串</returns>
        public static string GetReexamCmdString(TestItems testItems, SampleInfo sampleInfo, TubePosition position)
        {
            // There is no null check here: testItems and sampleInfo are dereferenced directly, so
            // a null argument throws NullReferenceException.
            string modeStr = testItems.RemainTestItemsString;
            bool isDilute = testItems.Dilute;
            bool multiQuantity = testItems.MultiQuantity;
            // Each part's mode is picked out of the remaining test-items string with
            // AnalyzeModeWords.GetMode; an empty result leaves that part out of the command text.
            string wbc = AnalyzeModeWords.GetMode(modeStr, AnalyzeModeGroup.BloodRoutine);
            string rbcplt = AnalyzeModeWords.GetMode(modeStr, AnalyzeModeGroup.BloodRoutine);
            string retic = AnalyzeModeWords.GetMode(modeStr, AnalyzeModeGroup.BloodRoutine);
            string wbcStr = string.Empty;
            string rbcpltStr = string.Empty;
            string reticStr = string.Empty;
            if (!string.IsNullOrEmpty(wbc))
            {
                string wbcModeStr = ResManager.GetStrOrId(AnalyzeModeWords.GetIds(wbc));
                string diluent = isDilute ? ResManager.GetStrOrId("IDS_REANALYSIS_DILUENT") : string.Empty;
                string multiplicity = multiQuantity ? ResManager.GetStrOrId("IDS_REANALYSIS_MULTIPLICITY") : string.Empty;
                string devicePolicy = GetInstrumentPolicyString(NativeAutoExamConvertor.ToNativePolicy(testItems.DevicePolicy));
                string otherInfo = string.Empty;
                // The parenthesized suffix is built only when at least one of the policy, diluent
                // or multiplicity texts is present.
                if (!string.IsNullOrEmpty(devicePolicy) || !string.IsNullOrEmpty(diluent) || !string.IsNullOrEmpty(multiplicity))
                {
                    string split = ", ";
                    StringBuilder buffer = new StringBuilder();
                    buffer.Append("(");
                    if (!string.IsNullOrEmpty(devicePolicy))
                    {
                        buffer.Append(devicePolicy);
                    }
                    if (!string.IsNullOrEmpty(diluent))
                    {
                        // The buffer holds just "(" until something is appended, so a length above
                        // 1 means a separator is needed; with no policy but both flags set, this
                        // yields "(diluent, multiplicity)" using their resource texts.
                        if (buffer.Length > 1)
                        {
                            buffer.Append(split);
                        }
                        buffer.Append(diluent);
                    }
                    if (!string.IsNullOrEmpty(multiplicity))
                    {
                        if (buffer.Length > 1)
                        {
                            buffer.Append(split);
                        }
                        buffer.Append(multiplicity);
                    }
                    buffer.Append(")");
                    otherInfo = buffer.ToString();
                }
                // The mode name is followed directly by the suffix, with no space between them.
                wbcStr = wbcModeStr + otherInfo;
            }
            if (!string.IsNullOrEmpty(rbcplt))
            {
                rbcpltStr = ResManager.GetStrOrId(AnalyzeModeWords.GetIds(rbcplt));
            }
            if (!string.IsNullOrEmpty(retic))
            {
                reticStr = ResManager.GetStrOrId(AnalyzeModeWords.GetIds(retic));
            }
            StringBuilder tmpBuffer = new StringBuilder();
            tmpBuffer.Append(wbcStr); //wbc
            // " + ", with spaces, joins the first two parts only when both are present.
            tmpBuffer.Append((!string.IsNullOrEmpty(wbcStr) && !string.IsNullOrEmpty(rbcpltStr)) ? " + " : string.Empty);
            tmpBuffer.Append(rbcpltStr); //rbc & plt
            // The third part is joined with a bare "+" when at least one earlier part is present;
            // for example, parts A, empty, C give "A+C", while A, B, empty give "A + B".
            tmpBuffer.Append(((!string.IsNullOrEmpty(wbcStr) || !string.IsNullOrEmpty(rbcpltStr)) && !string.IsNullOrEmpty(reticStr)) ? "+" : string.Empty);
            tmpBuffer.Append(reticStr); //ret
            string positionStr = position.GetTubePosString();
            // Uses the same resource format as GetModifySampleIDString, but fills it with the
            // sample's creation time and the given tube position, and returns it without square
            // brackets.
            return string.Format(ResManager.GetStrOrId("IDS_LOG_REVISE_TESTITEM"), sampleInfo.SampleID, sampleInfo.CreateTime, GetItemTypeString(sampleInfo.ItemType), positionStr, tmpBuffer.ToString()); 
        }
        /// <summary>
        /// 获取单机检测策略字符串
        /// </summary>
        /// <param name="policy">单机检测策略</param>
        /// <returns>单机检测策略字符串</returns>
        private static string GetInstrumentPolicyString(AutoExamChannelNativeMethods.RerunInstrumentPolicy policy)
        {
            // Five rerun policies map to resource strings; any other value gives an empty string,
            // so no policy text is added to the suffix.
            switch (policy)
            {
                case AutoExamChannelNativeMethods.RerunInstrumentPolicy.RERUNINSTRUMENTPOLICY_PRIOR_SAMEINSTRUMENT:
                    return ResManager.GetStrOrId("IDS_INSTRUMENT_POLICY_PRIOR_LOCAL");
                case AutoExamChannelNativeMethods.RerunInstrumentPolicy.RERUNINSTRUMENTPOLICY_PRIOR_DIFFERENTINSTRUMENT:
                    return ResManager.GetStrOrId("IDS_INSTRUMENT_POLICY_PRIOR_DIFF");
                case AutoExamChannelNativeMethods.RerunInstrumentPolicy.RERUNINSTRUMENTPOLICY_SAMEINSTRUMENT:
                    return ResManager.GetStrOrId("IDS_INSTRUMENT_POLICY_LOCAL");
                case AutoExamChannelNativeMethods.RerunInstrumentPolicy.RERUNINSTRUMENTPOLICY_DIFFERENTINSTRUMENT:
                    return ResManager.GetStrOrId("IDS_INSTRUMENT_POLICY_DIFF");
                case AutoExamChannelNativeMethods.RerunInstrumentPolicy.RERUNINSTRUMENTPOLICY_NOLIMIT:
                    return ResManager.GetStrOrId("IDS_INSTRUMENT_POLICY_NOLIMIT");
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// 获取稀释字符串
        /// </summary>
        /// <param name="needDilute">是否需要稀释</param>
        /// <returns>稀释字符串</returns>
        private static string GetDiluteString(bool needDilute)
        {
            // Maps the flag to the localized yes or no text.
            if (needDilute)
            {
                return ResManager.GetStrOrId("IDS_YES");
            }
            return ResManager.GetStrOrId("IDS_NO");
        }
    }
}
