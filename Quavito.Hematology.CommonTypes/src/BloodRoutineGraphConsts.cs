/*
 * Fixes the node IDs of the blood routine audit graph and two static tables keyed by them. Each
 * row of nodeRelations is [node, successor, successor], and an empty string marks a slot with no
 * successor. Every successor appears later in the table than its own row, so the relations form no
 * cycle. A route ends at ForcePositive's empty slot or at ForceMicroCheck, whose slots are both
 * empty. nodeResultToAddMessage names, for each of the eight graph nodes, the rule result that
 * calls for an extra message. SpecialistPromptNodeID is in neither table.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 血常规审核图常量
    /// </summary>
    public class BloodRoutineGraphConsts
    {
        /// <summary>
        /// The private constructor keeps the class from being instantiated; every member is static.
        /// </summary>
        private BloodRoutineGraphConsts() { }

        /// <summary>
        /// 节点关系表
        /// </summary>
        private static string[][] nodeRelations = new string[][]
        {
            new string[]{SampleAbnormalCheckNodeID,CriticalCheckNodeID,ForceMicroCheckNodeID},
            new string[]{CriticalCheckNodeID,ParamAlertCheckNodeID,ForceMicroCheckNodeID},
            new string[]{ParamAlertCheckNodeID,NormalDeltaCheckNodeID,AbnormalDeltaCheckNodeID},
            new string[]{AbnormalDeltaCheckNodeID,NormalDeltaCheckNodeID,ForceNegativeNodeID},
            new string[]{ForceNegativeNodeID,NormalDeltaCheckNodeID,ForceMicroCheckNodeID},
            new string[]{NormalDeltaCheckNodeID,ForcePositiveNodeID,ForceMicroCheckNodeID},
            new string[]{ForcePositiveNodeID,string.Empty,ForceMicroCheckNodeID},
            new string[]{ForceMicroCheckNodeID,string.Empty,string.Empty}
        };

        /// <summary>
        /// 规则执行节点特殊提示
        /// </summary>
        private static Dictionary<string, RuleRouteStatementResult> nodeResultToAddMessage =
            new Dictionary<string, RuleRouteStatementResult>()
            {
                {SampleAbnormalCheckNodeID,RuleRouteStatementResult.Fail},
                {CriticalCheckNodeID,RuleRouteStatementResult.Fail},
                {ParamAlertCheckNodeID,RuleRouteStatementResult.Fail},
                {AbnormalDeltaCheckNodeID,RuleRouteStatementResult.Pass},
                {ForceNegativeNodeID,RuleRouteStatementResult.Pass},
                {NormalDeltaCheckNodeID,RuleRouteStatementResult.Fail},
                {ForcePositiveNodeID,RuleRouteStatementResult.Fail},
                {ForceMicroCheckNodeID,RuleRouteStatementResult.Pass},
            };

        /// <summary>
        /// 专家提示节点ID
        /// </summary>
        public const string SpecialistPromptNodeID = "SpecialistPromptNodeID";

        /// <summary>
        /// 样本异常报警检查节点ID
        /// </summary>
        public const string SampleAbnormalCheckNodeID = "SampleAbnormalCheck";

        /// <summary>
        /// 危急值检查节点ID
        /// </summary>
        public const string CriticalCheckNodeID = "CriticalCheck";

        /// <summary>
        /// 参数报警检查节点ID
        /// </summary>
        public const string ParamAlertCheckNodeID = "ParamAlertCheck";

        /// <summary>
        /// 异常Delta检查节点ID
        /// </summary>
        public const string AbnormalDeltaCheckNodeID = "AbnormalDeltaCheck";

        /// <summary>
        /// 强制阴性节点ID
        /// </summary>
        public const string ForceNegativeNodeID = "ForceNegative";

        /// <summary>
        /// 正常Delta检查节点ID
        /// </summary>
        public const string NormalDeltaCheckNodeID = "NormalDeltaCheck";

        /// <summary>
        /// 强制阳性检查节点ID
        /// </summary>
        public const string ForcePositiveNodeID = "ForcePositive";

        /// <summary>
        /// 强制镜检检查节点ID
        /// </summary>
        public const string ForceMicroCheckNodeID = "ForceMicroCheck";

        /// <summary>
        /// 节点收到血常规返回数据后，经规则执行，应该有的返回结果
        /// </summary>
        public static Dictionary<string, RuleRouteStatementResult> NodeResultToAddMessage { get { return nodeResultToAddMessage; } }

        /// <summary>
        /// 节点关系表
        /// </summary>
        public static string[][] NodeRelations { get { return nodeRelations; } }

        /// <summary>
        /// 关联是自动启动的审核规则
        /// </summary>
        /// <param name="startNodeID">审核起始节点</param>
        /// <returns>自动审核</returns>
        public static bool IsAutoAudit(string startNodeID)
        {
            // Only the SampleAbnormalCheck start counts as automatic, so any other ID, null
            // included, returns false.
            return startNodeID == SampleAbnormalCheckNodeID;
        }

        /// <summary>
        /// 根据需要获取起始节点
        /// </summary>
        /// <param name="isAutoAudit">是否是自动审核</param>
        /// <returns>起始节点ID</returns>
        public static string GetStartNodeID(bool isAutoAudit)
        {
            // Automatic audits start at the head of the relation table. Otherwise the start is
            // ForceMicroCheck, whose successor slots are both empty.
            // IsAutoAudit(GetStartNodeID(x)) returns x for both values.
            return isAutoAudit ? SampleAbnormalCheckNodeID : ForceMicroCheckNodeID;
        }
    }
}
