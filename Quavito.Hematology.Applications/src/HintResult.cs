/*
 * Builds the short flag string and the high/low alarm shown beside a hematology item result. Each
 * public Cal* entry point returns Empty when the item or its result is missing. Otherwise it hands
 * a flag value and a deferred high/low computation to the internal CalHintResult, which fills a
 * four-slot character buffer. The print variants can blank the high/low characters and filter the
 * flags through a PrintParamFlagsSpecification, while the custom variants pass ParamFlag.None.
 * Equality compares both the string and the alarm.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Serializes HintStr and Hlalarm; a default(HintResult) holds a null string, unlike Empty,
    /// which holds an empty one.
    /// </summary>
    [DataContract(Namespace = "http://analyzer-data.example/")]
    public struct HintResult
    {
        private string hintstr;
        private HighLowAlaram hlalarm;

        public HintResult(string hintstr, HighLowAlaram hlalarm)
        {
            this.hintstr = hintstr;
            this.hlalarm = hlalarm;
        }

        public static HintResult Empty
        {
            get { return new HintResult { hintstr = string.Empty, hlalarm = HighLowAlaram.None }; }
        }

        [DataMember]
        public string HintStr
        {
            get { return hintstr; }
            set { hintstr = value; }
        }

        [DataMember]
        public HighLowAlaram Hlalarm
        {
            get { return hlalarm; }
            set { hlalarm = value; }
        }

        /// <summary>
        /// Delegates to ObjectHelper.Equals; != is defined as its negation.
        /// </summary>
        public static bool operator ==(HintResult obj1, HintResult obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(HintResult obj1, HintResult obj2)
        {
            return !(obj1 == obj2);
        }

        /// <summary>
        /// 计算参考范围的提示结果
        /// </summary>
        /// <param name="highchar">高于参考值提示字母</param>
        /// <param name="lowchar">低于参考值提示字母</param>
        /// <param name="paramObj">项目结果数据</param>
        /// <returns>计算得到的提示结果</returns>
        public static HintResult CalRefHintResult(char highchar, char lowchar, ParamObject paramObj)
        {
            if (paramObj == null || paramObj.RefResult == null)
            {
                return Empty;
            }
            // The reference-range variant requires RefResult rather than Result and combines
            // RefFlag with the reference-range high/low calculation.
            Func<HighLowAlaram> calHighLowFlag = () => ParamCalService.CalParamRefHighLowFlag(paramObj);

            return CalHintResult(highchar, lowchar, paramObj.RefFlag, calHighLowFlag);
        }

        /// <summary>
        /// 计算提示结果
        /// </summary>
        /// <param name="highchar">高于参考值提示字母</param>
        /// <param name="lowchar">低于参考值提示字母</param>
        /// <param name="paramObj">项目结果数据</param>
        /// <returns>计算得到的提示结果</returns>
        public static HintResult CalHintResult(char highchar, char lowchar, ParamObject paramObj)
        {
            if (paramObj == null || paramObj.Result == null)
            {
                return Empty;
            }
            Func<HighLowAlaram> calHighLowFlag = () => ParamCalService.CalParamHighLowFlag(paramObj);

            return CalHintResult(highchar, lowchar, paramObj.Flag, calHighLowFlag);
        }

        public static HintResult CalPrintHintResult(char highChar, char lowChar, PrintParamFlagsSpecification flagsSpecification, ParamObject paramObj)
        {
            if (paramObj == null || paramObj.Result == null)
            {
                return Empty;
            }

            // A null specification means everything prints: the high/low characters and the
            // unfiltered Flag.
            bool printingHighLowFlag = flagsSpecification == null || flagsSpecification.PrintingHighlowFlag;

            // The lambda runs only inside CalHintResult and yields None when high/low printing is
            // off, so slot 2 stays a space.
            Func<HighLowAlaram> calHighLowFlag = () => (printingHighLowFlag ? ParamCalService.CalParamHighLowFlag(paramObj) : HighLowAlaram.None);

            highChar = printingHighLowFlag ? highChar : ' ';
            lowChar = printingHighLowFlag ? lowChar : ' ';
            ParamFlag paramFlag = paramObj.Flag;
            // The specification's Filter result replaces the item flag.
            paramFlag = (flagsSpecification == null) ? paramFlag : flagsSpecification.Filter(paramFlag);

            return CalHintResult(highChar, lowChar, paramFlag, calHighLowFlag);
        }

        public static HintResult CalCustomHintResult(char highchar, char lowchar, CustomParamObject paramObj)
        {
            if (paramObj == null || paramObj.Result == null)
            {
                return Empty;
            }
            Func<HighLowAlaram> calHighLowFlag = () => ParamCalService.CalParamHighLowFlag(paramObj);

            // Custom items pass ParamFlag.None in place of an item flag.
            return CalHintResult(highchar, lowchar, ParamFlag.None, calHighLowFlag);
        }

        public static HintResult CalCustomPrintHintResult(char highchar, char lowchar, PrintParamFlagsSpecification flagsSpecification, CustomParamObject paramObj)
        {
            if (paramObj == null || paramObj.Result == null)
            {
                return Empty;
            }

            bool printingHighLowFlag = flagsSpecification == null || flagsSpecification.PrintingHighlowFlag;

            Func<HighLowAlaram> calHighLowFlag = () => (printingHighLowFlag ? ParamCalService.CalParamHighLowFlag(paramObj) : HighLowAlaram.None);

            highchar = printingHighLowFlag ? highchar : ' ';
            lowchar = printingHighLowFlag ? lowchar : ' ';

            return CalHintResult(highchar, lowchar, ParamFlag.None, calHighLowFlag);
        }


        /// <summary>
        /// Slot 3 comes from TempAlarm, slot 2 from the high/low computation, slot 1 from several
        /// flags, and slot 0 from Corrected. Hlalarm is taken from the same computation that picks
        /// the slot 2 character, so the two always agree.
        /// </summary>
        internal static HintResult CalHintResult(char highchar, char lowchar, ParamFlag flag, Func<HighLowAlaram> calHighLowFlag)
        {
            HintResult re = Empty;
            // Unset slots remain spaces, so hintstr is always four characters long.
            char[] str = (new[] { ' ', ' ', ' ', ' ' }).ToArray();
            char flag_high = highchar;
            char flag_low = lowchar;

            // The marks read from resources use only the first character of the localized string.
            char flag_low_allele = ResManager.GetStrOrId("IDS_R_FLAG_1")[0]; // Lm
            char flag_net = 'R'; // 'R' NET
            char flag_M = '@'; // '@' M
            char flag_high_BidirectLimits = ResManager.GetStrOrId("IDS_E_FLAG_1")[0]; // 超限
            char flag_low_BidirectLimits = ResManager.GetStrOrId("IDS_E_FLAG_2")[0]; // 低于下限
            char flag_Z = '&'; //'&' Z
            char flag_Remark = 'T'; //'T' T

            // A masked (hidden) result suppresses every mark except the two limit flags, and leaves Hlalarm
            // Normal.
            bool isQCFail = (flag & ParamFlag.HideFlag) == ParamFlag.HideFlag;
            bool isNotFail = !isQCFail;

            if (isNotFail && ((flag & ParamFlag.TempAlarm) == ParamFlag.TempAlarm)) { str[3] = flag_Remark; }


            // calHighLowFlag is invoked only here, so a hidden result skips the service call and
            // keeps hlalarm at None, as set by Empty.
            if (!isQCFail)
            {
                re.hlalarm = calHighLowFlag();
                if (re.hlalarm == HighLowAlaram.High)
                {
                    str[2] = flag_high;
                }
                else if (re.hlalarm == HighLowAlaram.Low)
                {
                    str[2] = flag_low;
                }
            }



            // Slot 1 holds a single mark, and these checks run in order so a later matching flag
            // overwrites an earlier one; for example, Dubitable plus Modify leaves the Lm
            // character.
            if (isNotFail && ((flag & ParamFlag.Dubitable) == ParamFlag.Dubitable)) { str[1] = flag_net; }   
            if (isNotFail && ((flag & ParamFlag.Modify) == ParamFlag.Modify)) { str[1] = flag_low_allele; }
            if (isNotFail && ((flag & ParamFlag.OverLimit) == ParamFlag.OverLimit)) { str[1] = flag_M; }
            if (((flag & ParamFlag.OverLimit) == ParamFlag.OverLimit)) { str[1] = flag_high_BidirectLimits; } //超出上限
            if (((flag & ParamFlag.OverLimit) == ParamFlag.OverLimit)) { str[1] = flag_low_BidirectLimits; } //低于下限
            if (isNotFail && ((flag & ParamFlag.Corrected) == ParamFlag.Corrected)) { str[0] = flag_Z; }



            // For example, with highchar 'H', a High alarm and only the Corrected mark applying,
            // the string is "& H ".
            re.hintstr = new string(str);
            return re;
        }

        public bool Equals(HintResult other)
        {
            return (this.hintstr == other.hintstr) && (this.hlalarm == other.hlalarm);
        }

        public override bool Equals(object obj)
        {
            return (obj is HintResult) && Equals((HintResult)obj);
        }

        /// <summary>
        /// Hashes only the alarm; values that compare equal always share it, which keeps this
        /// consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Hlalarm.GetHashCode();
        }

        /// <summary>
        /// A default-constructed value with a null hintstr formats as an empty string.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", hintstr);
        }
    }
}
