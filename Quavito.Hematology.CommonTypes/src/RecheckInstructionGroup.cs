namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 细胞图形复检指示组类型
    /// </summary>
    public enum RecheckInstructionGroup
    {
        /// <summary>
        /// 重收
        /// </summary>
        Rerun,
        /// <summary>
        /// 微量法
        /// </summary>
        MicroCheck,
        /// <summary>
        ///  人眼镜检
        /// </summary>
        ManualCheck,
        /// <summary>
        ///  块处理
        /// </summary>
        Block,
        /// <summary>
        /// SAA重收
        /// </summary>
        SAARerun
    }
}
