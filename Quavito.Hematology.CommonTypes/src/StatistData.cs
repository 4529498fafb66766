using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 统计数据
    /// </summary>
    public class StatistData
    {
        /// <summary>
        /// 构造函数，根据结果规则过程参数构造统计数据
        /// </summary>
        /// <param name="srcNodeStat">节点统计数据</param>
        /// <param name="srcFinalStat">最终统计数据</param>
        public StatistData(List<NodeStatist> srcNodeStat, Dictionary<RouteFinalStat, double> srcFinalStat)
        {
            // Both lists are stored by reference without copying, so later changes by the caller
            // show up in this object.
            if (srcNodeStat == null)
            {
                throw new ArgumentNullException("srcNodeStat");
            }
            if (srcFinalStat == null)
            {
                throw new ArgumentNullException("srcFinalStat");
            }

            // Field initializers have already set an empty list and an all-zero dictionary. These
            // assignments replace them, so the defaults never survive construction.
            nodeStat = srcNodeStat;
            finalStat = srcFinalStat;
        }

        /// <summary>
        /// 空的最终统计
        /// </summary>
        public static Dictionary<RouteFinalStat, double> EmptyFinalStat
        {
            get
            {
                // Builds a new dictionary on every call, with one key per entry in
                // routeFinalStatAttributes and every value set to 0.0. Callers can change the
                // result without affecting each other.
                return routeFinalStatAttributes.ToDictionary(p => p.Key, p => 0.0);
            }
        }

        /// <summary>
        /// 各种空统计情况的条件组装
        /// </summary>
        public static Dictionary<RouteFinalStat, RouteFinalStatCondition> RouteFinalStatConditions
        {
            get
            {
                // Returns the shared static dictionary itself, so any change a caller makes is
                // seen by every user. It is built from routeFinalStatAttributes during static
                // initialization, which runs in declaration order, so that field must stay
                // declared first.
                return routeFinalStatConditions;
            }
        }

        /// <summary>
        /// 节点统计数据
        /// </summary>
        public List<NodeStatist> NodeStat
        {
            get
            {
                return nodeStat;
            }
        }

        /// <summary>
        /// 最终统计数据
        /// </summary>
        public Dictionary<RouteFinalStat, double> FinalStat
        {
            get
            {
                return finalStat;
            }
        }

        #region 字段

        /// <summary>
        /// 最终统计的组成
        /// </summary>
        private static Dictionary<RouteFinalStat, RouteFinalStatAttribute> routeFinalStatAttributes = ReflectionHelper.ReadStaticAttributes<RouteFinalStat, RouteFinalStatAttribute>(typeof(RouteFinalStat));

        /// <summary>
        /// 各种空统计情况的条件组装
        /// </summary>
        private static Dictionary<RouteFinalStat, RouteFinalStatCondition> routeFinalStatConditions = routeFinalStatAttributes.ToDictionary(p => p.Key, p => p.Value.Condition);

        /// <summary>
        /// 节点统计数据
        /// </summary>
        private List<NodeStatist> nodeStat = new List<NodeStatist>();

        /// <summary>
        /// 最终统计数据
        /// </summary>
        private Dictionary<RouteFinalStat, double> finalStat = EmptyFinalStat;

        #endregion
    }

    /// <summary>
    /// 最终统计条件
    /// </summary>
    public class RouteFinalStatCondition
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcIncludeMask">包含异常掩码</param>
        /// <param name="srcExcludeMask">排除异常掩码</param>
        public RouteFinalStatCondition(RouteResult srcIncludeMask, RouteResult srcExcludeMask)
        {
            includeMask = srcIncludeMask;
            excludeMask = srcExcludeMask;
        }

        /// <summary>
        /// 包含异常掩码
        /// </summary>
        public RouteResult IncludeMask
        {
            get
            {
                return includeMask;
            }
        }

        /// <summary>
        /// 排除异常掩码
        /// </summary>
        public RouteResult ExcludeMask
        {
            get
            {
                return excludeMask;
            }
        }

        #region 字段

        /// <summary>
        /// 包含异常掩码
        /// </summary>
        private RouteResult includeMask;

        /// <summary>
        /// 排除异常掩码
        /// </summary>
        private RouteResult excludeMask;

        #endregion
    }

    /// <summary>
    /// 节点统计数据
    /// </summary>
    public class NodeStatist
    {
        /// <summary>
        /// 构造函数，根据节点ID，通过率，不通过率，配置组统计数据构造节点统计数据
        /// </summary>
        /// <param name="nodeid">节点ID</param>
        /// <param name="pass">通过率</param>
        /// <param name="fail">不通过率</param>
        /// <param name="groups">配置组统计数据</param>
        public NodeStatist(string nodeid, double pass, double fail, List<CfgGroupStatist> groups)
        {
            // Values are stored as given, with no range check. FailRate here is passed in
            // separately, so PassRate + FailRate is not forced to equal 100.
            NodeId = nodeid;
            PassRate = pass;
            FailRate = fail;
            CfgGroupData = groups;
        }
        /// <summary>
        /// 节点ID
        /// </summary>
        public string NodeId { get; private set; }

        /// <summary>
        /// 通过率
        /// </summary>
        public double PassRate { get; private set; }

        /// <summary>
        /// 不通过率
        /// </summary>
        public double FailRate { get; private set; }

        /// <summary>
        /// 配置组统计数据
        /// </summary>
        public List<CfgGroupStatist> CfgGroupData { get; private set; }
    }

    /// <summary>
    /// 配置组统计数据
    /// </summary>
    public class CfgGroupStatist
    {
        /// <summary>
        /// 构造函数，根据激活率，配置组名称，子节点统计数据构造配置组统计数据
        /// </summary>
        /// <param name="groupName">配置组名称</param>
        /// <param name="used">激活率</param>
        /// <param name="rule">子节点统计数据</param>
        public CfgGroupStatist(string groupName, double used, List<RuleStatist> rule)
        {
            // Stored as given. The rule list may be null or empty, and no check is made.
            UsedRate = used;
            CfgGroupName = groupName;
            RuleStat = rule;
        }

        /// <summary>
        /// 激活率
        /// </summary>
        public double UsedRate { get; private set; }

        /// <summary>
        /// 配置组名称
        /// </summary>
        public string CfgGroupName { get; private set; }

        /// <summary>
        /// 子节点统计数据
        /// </summary>
        public List<RuleStatist> RuleStat { get; private set; }
    }

    /// <summary>
    /// 规则统计数据
    /// </summary>
    public class RuleStatist
    {
        /// <summary>
        /// 构造函数，根据规则ID，激活率，通过率构造规则统计数据
        /// </summary>
        /// <param name="ruleid">规则ID</param>
        /// <param name="used">激活率</param>
        /// <param name="pass">通过率</param>
        public RuleStatist(string ruleid, double used, double pass)
        {
            UsedRate = used;
            RuleId = ruleid;
            PassRate = pass;
            // Derived on a 0–100 scale. For example, pass 87.5 gives fail 12.5. There is no
            // clamping, so pass 120 gives fail -20.
            FailRate = 100 - pass;
        }

        /// <summary>
        /// 规则ID
        /// </summary>
        public string RuleId { get; private set; }

        /// <summary>
        /// 通过率
        /// </summary>
        public double PassRate { get; private set; }
        /// <summary>
        /// 激活率
        /// </summary>
        public double UsedRate { get; private set; }

        /// <summary>
        /// 不通过率
        /// </summary>
        public double FailRate { get; private set; }

    }

    /// <summary>
    /// 最终统计的所有条件组装
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal class RouteFinalStatAttribute : Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="includeMask">包含异常掩码</param>
        /// <param name="excludeMask">排除异常掩码</param>
        public RouteFinalStatAttribute(RouteResult includeMask, RouteResult excludeMask)
        {
            // A condition is built once per attribute instance. The statistics classes expose
            // these conditions through RouteFinalStatConditions.
            condition = new RouteFinalStatCondition(includeMask, excludeMask);
        }

        /// <summary>
        /// 最终统计的所有条件组装
        /// </summary>
        public RouteFinalStatCondition Condition
        {
            get
            {
                return condition;
            }
        }

        #region 字段

        /// <summary>
        /// 最终统计的所有条件组装
        /// </summary>
        private RouteFinalStatCondition condition = new RouteFinalStatCondition(RouteResult.None, RouteResult.None);

        #endregion
    }
}
