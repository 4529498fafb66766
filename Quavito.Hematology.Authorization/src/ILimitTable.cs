namespace Quavito.Hematology.Authorization
{
    /// <summary>
    /// 对权限限制表的基本操作。
    /// </summary>
    public interface ILimitTable
    {
        /// <summary>
        /// 初始化权限表。如果初始化完成返回<c>true</c>，否则<c>false</c>。
        /// </summary>
        /// <returns></returns>
        /// <remarks>实现必须是线程安全的。</remarks>
        bool Initialize();
        /// <summary>
        /// 取得内部的身份用户集合。
        /// </summary>
        /// <returns></returns>
        AccessTokenCollection FetchInnerUsers();
        /// <summary>
        /// 是否包含指定的身份名。不区分大小写。
        /// </summary>
        /// <param name="identity"></param>
        /// <returns></returns>
        bool ContainsUser(string identity);
        /// <summary>
        /// 用于取得指定身份名的访问令牌数据。
        /// 如果不存在指定的身份名，则返回<c>null</c>。
        /// </summary>
        /// <param name="identity">
        /// 指定的身份名。为null、空或内容为空的字符串则返回<c>null</c>。</param>
        /// <returns></returns>
        AccessToken FetchInnerUser(string identity);
        /// <summary>
        /// 指定功能码，并填充到权限记录中的扩展字符串标识。
        /// </summary>
        /// <param name="funcCode">功能码。</param>
        /// <param name="right">权限记录。</param>
        /// <returns>如果在权限数据表中找到对应的功能码则填充并返回<c>true</c>，否则<c>false</c>。</returns>
        bool FillStrId(int funcCode, ref AccessRight right);
        /// <summary>
        /// 取得指定角色的权限访问令牌。
        /// </summary>
        /// <param name="role">指定的角色。</param>
        /// <returns></returns>
        /// <remarks>返回的集合不会是<c>null</c>。</remarks>
        AccessRightDictionary FindRights(UserRole role);
        /// <summary>
        /// 取得指定领域与角色的权限访问令牌。
        /// </summary>
        /// <param name="domain">指定的领域。</param>
        /// <param name="role">指定的角色。</param>
        /// <returns></returns>
        /// <remarks>返回的集合不会是<c>null</c>。</remarks>
        AccessRightDictionary FindRights(Domain domain, UserRole role);
        /// <summary>
        /// 判断是否有指定权限。
        /// </summary>
        /// <param name="domain">领域。</param>
        /// <param name="role">角色</param>
        /// <param name="funcCode">权限码。</param>
        /// <returns></returns>
        bool ExistRight(Domain domain, UserRole role, int funcCode);
    }
}
