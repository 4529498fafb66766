namespace Quavito.Hematology.Authorization
{
    /// <summary>
    /// 某角色的用户内部用户。
    /// </summary>
    public enum Owner
    {
        /// <summary>
        /// 普通用户，故此访问与管理员一样，不需要其它信息。
        /// </summary>
        NormalAbove,
        /// <summary>
        /// 管理员。
        /// </summary>
        AdminAbove,
        /// <summary>
        /// 维修人员。
        /// </summary>
        ServiceAbove,
        /// <summary>
        /// 厂家人员。
        /// </summary>
        ProductAbove,
        /// <summary>
        /// 一开发人员。
        /// </summary>
        DevelpAbove,
        /// <summary>
        /// 管理员和维修员。
        /// </summary>
        AdminService,
    }
}
