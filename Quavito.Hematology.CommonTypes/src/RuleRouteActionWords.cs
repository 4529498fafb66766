/*
 * Defines the string constants that name rule-route actions and recheck instruction arguments, and
 * builds two lookup tables from their attributes when the class is first used. Action constants
 * carry a RuleRouteAction attribute giving the argument type, which GetsActionArgType returns.
 * Recheck constants carry an instruction string, which ToRecheckInstruction and
 * ToRecheckInstructionArgument translate in each direction. Both tables are static and filled once
 * by the field initializers, so the lookups see exactly the fields that ReflectionHelper reports
 * for this type at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// RuleRoute结论条目特定的结果字符.
    /// </summary>
    public static class RuleRouteActionWords
    {
        #region key
        /// <summary>
        /// 空.
        /// </summary>
        [RuleRouteAction(ArgType = null)]
        public const string EmptyAction = "Empty";

        /// <summary>
        /// 自动发布.
        /// </summary>
        [RuleRouteAction(ArgType = null)]
        public const string AutoAudit = "AutoAudit";

        /// <summary>
        /// 等待审核.
        /// </summary>
        [RuleRouteAction(ArgType = null)]
        public const string WaitManualAudit = "WaitManualAudit";

        /// <summary>
        /// 等待镜检.
        /// </summary>
        [RuleRouteAction(ArgType=null)]
        public const string WaitMicroCheck = "WaitMicroCheck";

        /// <summary>
        /// 添加提示信息.参数类型为字符串.
        /// </summary>
        [RuleRouteAction(ArgType = typeof(string))]
        public const string AddMessage = "AddMessage";

        /// <summary>
        /// 设置SampleContext的数据内容.参数类型为SetContextActionArgument.
        /// </summary>
        [RuleRouteAction(ArgType = typeof(SetContextActionArgument))]
        public const string SetContextValue = "SetContextValue";

        /// <summary>
        /// 添加专家提示.专家提醒用户对样本的一些关于样本情况或者异常的提示性的建议.参数类型为字符串.
        /// </summary>
        [RuleRouteAction(ArgType = typeof(string))]
        public const string AddSpecialistPrompt = "AddSpecialistPrompt";
        #endregion

        #region
        /// <summary>
        /// 指示信息.指示信息记录了如何进行复检.参数类型为字符串.
        /// </summary>
        [RuleRouteAction(ArgType = typeof(string))]
        public const string AddSuggestedRecheckInstruction = "AddSuggestedRecheckInstruction";

        /// <summary>
        /// 指示信息参数 - 手工校正样本.
        /// </summary>
        [RuleRouteRecheckActionArgument("ManualCheckSample")]
        public const string RecheckInstructionManualCheckSample = "RecheckInstructionManualCheckSample";

        /// <summary>
        /// 指示信息参数 - 检查仪器状态.
        /// </summary>
        [RuleRouteRecheckActionArgument("CheckInstrumentStatus")]
        public const string RecheckInstructionCheckInstrumentStatus = "RecheckInstructionCheckInstrumentStatus";

        /// <summary>
        /// 指示信息参数 - 本模块重做.
        /// </summary>
        [RuleRouteRecheckActionArgument("SameModeRerun")]
        public const string RecheckInstructionSameModeRerun = "RecheckInstructionSameModeRerun";

        /// <summary>
        /// 指示信息参数 - 本仪器本模块重做.
        /// </summary>
        [RuleRouteRecheckActionArgument("SameInstrumentRerun")]
        public const string RecheckInstructionSameInstrumentRerun = "RecheckInstructionSameInstrumentRerun";

        /// <summary>
        /// 指示信息参数 - 到其他仪器本模块重做.
        /// </summary>
        [RuleRouteRecheckActionArgument("DifferentInstrumentRerun")]
        public const string RecheckInstructionDifferentInstrumentRerun = "RecheckInstructionDifferentInstrumentRerun";

        /// <summary>
        /// 指示信息参数 - 稀释后重做.
        /// </summary>
        [RuleRouteRecheckActionArgument("RerunAfterDilution")]
        public const string RecheckInstructionRerunAfterDilution = "RecheckInstructionRerunAfterDilution";

        /// <summary>
        /// 指示信息参数 - 本仪器稀释重做.
        /// </summary>
        [RuleRouteRecheckActionArgument("SameInstrumentRerunAfterDilution")]
        public const string RecheckInstructionSameInstrumentRerunAfterDilution = "RecheckInstructionSameInstrumentRerunAfterDilution";

        /// <summary>
        /// 指示信息参数 - 到其他仪器稀释重做.
        /// </summary>
        [RuleRouteRecheckActionArgument("DifferentInstrumentRerunAfterDilution")]
        public const string RecheckInstructionDifferentInstrumentRerunAfterDilution = "RecheckInstructionDifferentInstrumentRerunAfterDilution";

        /// <summary>
        /// 指示信息参数 - 重复测量.
        /// </summary>
        [RuleRouteRecheckActionArgument("MultiQuantity")]
        public const string RecheckInstructionMultiQuantity = "RecheckInstructionMultiQuantity";

        /// <summary>
        /// 指示信息参数 - 本仪器重测.
        /// </summary>
        [RuleRouteRecheckActionArgument("SameInstrumentMultiQuantity")]
        public const string RecheckInstructionSameInstrumentMultiQuantity = "RecheckInstructionSameInstrumentMultiQuantity";

        /// <summary>
        /// 指示信息参数 - 到其他仪器重测.
        /// </summary>
        [RuleRouteRecheckActionArgument("DifferentInstrumentMultiQuantity")]
        public const string RecheckInstructionDifferentInstrumentMultiQuantity = "RecheckInstructionDifferentInstrumentMultiQuantity";

        /// <summary>
        /// 指示信息参数 - 加测网织红细胞.
        /// </summary>
        [RuleRouteRecheckActionArgument("AddR")]
        public const string RecheckInstructionAddR = "RecheckInstructionAddR";

        /// <summary>
        /// 指示信息参数 - 稀释法加测白细胞、红细胞和网织红细胞.
        /// </summary>
        [RuleRouteRecheckActionArgument("AddCDR")]
        public const string RecheckInstructionAddCDR = "RecheckInstructionAddCDR";

        /// <summary>
        /// 指示信息参数 - 稀释法加测白细胞、红细胞和分类.
        /// </summary>
        [RuleRouteRecheckActionArgument("AddCDN")]
        public const string RecheckInstructionAddCDN = "RecheckInstructionAddCDN";

        /// <summary>
        /// 指示信息参数 - 稀释法加测白细胞和红细胞.
        /// </summary>
        [RuleRouteRecheckActionArgument("AddCD")]
        public const string RecheckInstructionAddCD = "RecheckInstructionAddCD";

        /// <summary>
        /// 指示信息参数 - 稀释法加测白细胞和分类.
        /// </summary>
        [RuleRouteRecheckActionArgument("AddCN")]
        public const string RecheckInstructionAddCN = "RecheckInstructionAddCN";

        /// <summary>
        /// 指示信息参数 - 稀释法加测红细胞和网织红细胞.
        /// </summary>
        [RuleRouteRecheckActionArgument("AddD")]
        public const string RecheckInstructionAddD = "RecheckInstructionAddD";

        /// <summary>
        /// 指示信息参数 - 稀释法加测白细胞.
        /// </summary>
        [RuleRouteRecheckActionArgument("AddC")]
        public const string RecheckInstructionAddC = "RecheckInstructionAddC";

        /// <summary>
        /// 指示信息参数 - 涂片.
        /// </summary>
        [RuleRouteRecheckActionArgument("Smear")]
        public const string RecheckInstructionSmear = "RecheckInstructionSmear";

        /// <summary>
        /// 指示信息参数 - 稀释法所有模块重做.
        /// </summary>
        [RuleRouteRecheckActionArgument("CDNR")]
        public const string RecheckInstructionCDNR = "RecheckInstructionCDNR";

        /// <summary>
        /// 指示信息参数 - 稀释法白细胞、红细胞和分类重做.
        /// </summary>
        [RuleRouteRecheckActionArgument("CDN")]
        public const string RecheckInstructionCDN = "RecheckInstructionCDN";

        /// <summary>
        /// 指示信息参数 - 稀释法白细胞、红细胞和网织红细胞重做.
        /// </summary>
        [RuleRouteRecheckActionArgument("CDR")]
        public const string RecheckInstructionCDR = "RecheckInstructionCDR";

        /// <summary>
        /// 指示信息参数 - 网织红细胞重做.
        /// </summary>
        [RuleRouteRecheckActionArgument("RET")]
        public const string RecheckInstructionRET = "RecheckInstructionRET";

        /// <summary>
        /// 指示信息参数 - 稀释法白细胞和网织细胞重做.
        /// </summary>
        [RuleRouteRecheckActionArgument("CR")]
        public const string RecheckInstructionCR = "RecheckInstructionCR";

        /// <summary>
        /// 指示信息参数 - 稀释法白细胞和分类重做.
        /// </summary>
        [RuleRouteRecheckActionArgument("CN")]
        public const string RecheckInstructionCN = "RecheckInstructionCN";

        /// <summary>
        /// 指示信息参数 - 稀释法白细胞和红细胞重做.
        /// </summary>
        [RuleRouteRecheckActionArgument("CD")]
        public const string RecheckInstructionCD = "RecheckInstructionCD";

        /// <summary>
        /// 指示信息参数 - 稀释法白细胞重做.
        /// </summary>
        [RuleRouteRecheckActionArgument("C")]
        public const string RecheckInstructionC = "RecheckInstructionC";

        /// <summary>
        /// 指示信息参数 - 加测网织红细胞-CDR有所加强.
        /// </summary>
        [RuleRouteRecheckActionArgument("AddR8x")]
        public const string RecheckInstructionAddR8x = "RecheckInstructionAddR8x";

        /// <summary>
        /// 指示信息参数 - 稀释法白细胞和网织细胞重做-CDR有所加强.
        /// </summary>
        [RuleRouteRecheckActionArgument("CR8X")]
        public const string RecheckInstructionCR8X = "RecheckInstructionCR8X";

        /// <summary>
        /// 指示信息参数 - 稀释法白细胞、红细胞和网织红细胞重做-CDR有所加强.
        /// </summary>
        [RuleRouteRecheckActionArgument("CDR8X")]
        public const string RecheckInstructionCDR8X = "RecheckInstructionCDR8X";

        /// <summary>
        /// 指示信息参数 - 稀释法白细胞和网织细胞重做-CDR堵孔.
        /// </summary>
        [RuleRouteRecheckActionArgument("CRPBlock")]
        public const string RecheckInstructionCRPBlock = "RecheckInstructionCRPBlock";

        /// <summary>
        /// 指示信息参数 - SAA稀释液稀前复检.
        /// </summary>
        [RuleRouteRecheckActionArgument("SAADiluentRecheck")]
        public const string RecheckInstructionSAADiluentRecheck = "RecheckInstructionSAADiluentRecheck";
        #endregion

        #region attribute
        /// <summary>
        /// 获取动作参数类型.参数类型必须是类.
        /// </summary>
        /// <param name="id">RouteAction.Actor.ID.</param>
        /// <returns>参数类型.</returns>
        internal static Type GetsActionArgType(string id)
        {
            // Unknown ids and ids whose field was declared with ArgType = null both yield null, so
            // a null result does not distinguish a missing action from one that takes no argument.
            // A null id throws ArgumentNullException from the Dictionary lookup.
            if (actionAttributes.ContainsKey(id))
            {
                // Keys are the constant values, so GetsActionArgType("SetContextValue") returns
                // typeof(SetContextActionArgument), GetsActionArgType("AddMessage") returns
                // typeof(string), and GetsActionArgType("AutoAudit") returns null.
                return actionAttributes[id].ArgType;
            }

            return null;
        }
        #endregion

        #region methods
        /// <summary>
        /// 将指示信息脚本转换为指示信息.
        /// </summary>
        /// <param name="instruction">指示信息脚本.</param>
        /// <returns>指示信息.</returns>
        public static string ToRecheckInstruction(string instruction)
        {
            // Keys are the strings supplied by ReflectionHelper.ReadStaticAttributes. An
            // unrecognised script returns string.Empty rather than throwing, while a null script
            // throws from ContainsKey.
            if (!recheckActionArgumentAttributes.ContainsKey(instruction))
            {
                return string.Empty;
            }

            // Returns the attribute's instruction text, for example "Smear" for the entry built
            // from the RecheckInstructionSmear field.
            return recheckActionArgumentAttributes[instruction].Instruction;
        }

        /// <summary>
        /// 将指示信息转换为指示信息脚本.
        /// </summary>
        /// <param name="instruction">指示信息.</param>
        /// <returns>指示信息脚本.</returns>
        public static string ToRecheckInstructionArgument(string instruction)
        {
            // Reverse lookup by a linear scan over every entry, using case-sensitive ordinal
            // string equality, so "smear" does not match "Smear". When no attribute carries the
            // given instruction, FirstOrDefault yields null, not the string.Empty that the forward
            // method returns. The instruction strings declared above are all distinct, so at most
            // one key can match.
            return recheckActionArgumentAttributes.Keys.FirstOrDefault(k => recheckActionArgumentAttributes[k].Instruction == instruction);
        }
        #endregion

        #region reflection operator
        /// <summary>
        /// Builds the action table keyed by each attributed field's constant value, read with
        /// GetValue(null) because the fields are static. The value is cast to string, so every
        /// field carrying RuleRouteAction must be a string constant.
        /// </summary>
        private static Dictionary<string, RuleRouteActionAttribute> CreateActionAttributes()
        {
            // Each returned pair gives the member carrying the attribute (Key) and the
            // RuleRouteAction attribute instance read from it (Value).
            var infos = ReflectionHelper.ReadStaticFieldAttributes<RuleRouteActionAttribute>(typeof(RuleRouteActionWords));
            var result = new Dictionary<string, RuleRouteActionAttribute>();
            foreach (var info in infos)
            {
                // Dictionary.Add throws on a repeated key. Two action constants with the same
                // value would therefore make the static initializer fail, and every later use of
                // the class would throw TypeInitializationException.
                result.Add((string)info.Key.GetValue(null), info.Value);
            }

            // An empty result is possible if no field carries the attribute. In that case every
            // GetsActionArgType call returns null.
            return result;
        }

        /// <summary>
        /// Static field initializers run in textual order before the class is first used. The
        /// constants are compile-time values, so CreateActionAttributes can read them even though
        /// it runs during initialization.
        /// </summary>
        private static Dictionary<string, RuleRouteActionAttribute> actionAttributes = CreateActionAttributes();

        /// <summary>
        /// Unlike the action table, this one comes straight from ReadStaticAttributes with string
        /// keys. If a recheck attribute constructor throws while the attributes are read here, for
        /// example on an empty instruction, the failure surfaces as a type initialization error for
        /// the whole class.
        /// </summary>
        private static Dictionary<string, RuleRouteRecheckActionArgumentAttribute> recheckActionArgumentAttributes =
            ReflectionHelper.ReadStaticAttributes<string, RuleRouteRecheckActionArgumentAttribute>(
                typeof(RuleRouteActionWords));
        #endregion
    }
}
