namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Expression parsing tree node type
    /// </summary>
    public enum ExpressionParsingTreeNodeType
    {
        /// <summary>
        /// None
        /// </summary>
        None,

        /// <summary>
        /// Terminal
        /// </summary>
        Terminal,

        /// <summary>
        /// Non-Terminal
        /// </summary>
        NonTerminal,
    }

    /// <summary>
    /// Expression variable group
    /// </summary>
    public enum ExpressionVariableGroup
    {
        /// <summary>
        /// 无
        /// </summary>
        None,

        /// <summary>
        /// Param变量
        /// </summary>
        Param,

        /// <summary>
        /// ParamDeltaCheckSD变量
        /// </summary>
        ParamDeltaCheckSD,

        /// <summary>
        /// ParamDeltaCheckCV变量
        /// </summary>
        ParamDeltaCheckCV,

        /// <summary>
        /// ParamCheckResult变量
        /// </summary>
        ParamCheckResult,

        /// <summary>
        /// ParamExistence变量
        /// </summary>
        ParamExistence,

        /// <summary>
        /// ParamDeltaCheckExistence变量
        /// </summary>
        ParamDeltaCheckExistence,

        /// <summary>
        /// 报警变量：报警集合，不包含报警数据，适用于AlertCount、HasAlert、!HasAlert
        /// </summary>
        Alert,

        /// <summary>
        /// Delta报警，适用于AlertCount、HasAlert、!HasAlert
        /// </summary>
        AlertDelta,
        
        /// <summary>
        /// AlertCheckResult变量
        /// </summary>
        AlertCheckResult,

        /// <summary>
        /// 其他变量
        /// </summary>
        Other,
    }
}
