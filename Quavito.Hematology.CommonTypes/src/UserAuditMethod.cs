namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 用户审核方式
    /// </summary>
    public enum UserAuditMethod
    {
        /// <summary>
        /// 自动审核
        /// </summary>
        Auto = 0,
        /// <summary>
        /// 手动审核
        /// </summary>
        Manual,

        /// <summary>
        /// 镜检
        /// </summary>
        MicroCheck
    }
}
