using System;
using System.Collections.Generic;

namespace Quavito.Hematology.Authorization
{
    /// <summary>
    /// 基于角色的权限编辑器。
    /// </summary>
    /// <remarks>此类独立于人员的存储位置，如同数据库类一样。实现类需将用户保存到相应的位置，
    /// 但是不需要对用户类进行赋值。也就是说明在所有的存储器实现类中存储用户对象，保存后用户类属性中
    /// 的数据都是不变的。它是以存储用户数据为特点。同时当这些数据发生变化，要记得要主动更新变化。</remarks>
    public interface IAuthStore
    {
        /// <summary>
        /// 按用户名身份查找用户。
        /// </summary>
        /// <param name="identity">用户身份名</param>
        /// <returns></returns>
        /// <remarks>此方法相当的重要，它是在登录时使用的方法。它要在后台进行所有关于
        /// 用户的处理，整个过程只需要将用户身份名传递过去。如果返回空值，则说明没有
        /// 此用户。具体包括，将处理用户名的签名，密码的加密处理，disable状态下的反回。</remarks>
        IUser FindByIdentify(string identity);
        /// <summary>
        /// 更新已存在的用户对象到数据存储中。
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">如果user为null时则抛出此异常。</exception>
        bool Update(IUser user);
        /// <summary>
        /// 从主存储顺中删除用户。
        /// </summary>
        /// <param name="user">要删除的用户。</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">如果user为null时则抛出此异常。</exception>
        bool Delete(IUser user);
        /// <summary>
        /// 向主存储中增加用户。
        /// </summary>
        /// <param name="user">要增加的用户。</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">如果user为null时则抛出此异常。</exception>
        bool Add(IUser user);
        /// <summary>
        /// 设置用户角色的扩展权限。
        /// </summary>
        /// <param name="role">用户角色。</param>
        /// <param name="extRights">用户在其角色下的扩展权限。如果此集合为空的话，则取消所有用户的扩展权限。</param>
        /// <remarks>此权限设置实际上只影响基于此角色的用户的权限。被设置的角色独立于关条件，
        /// 因此只要指定角色的角色存在，则就可以讯行扩展权限设置。</remarks>
        bool UpdateAcl(UserRole role, IList<AccessRight> extRights);
        /// <summary>
        /// 查找基于某角色的所有的扩展权限。
        /// </summary>
        /// <param name="role">用户角色。</param>
        /// <returns></returns>
        IList<AccessRight> FindAllAcl(UserRole role);
        /// <summary>
        /// 取出所有的用户。
        /// </summary>
        /// <returns></returns>
        List<IUser> FindAll();
        /// <summary>
        /// 取出所有指定角色等级和以下的用户。
        /// </summary>
        /// <param name="upperRole">用户的上限角色。</param>
        /// <returns></returns>
        List<IUser> FindAll(UserRole upperRole);
        /// <summary>
        /// 取出符合指定条件的用户。
        /// </summary>
        /// <param name="logOnShowState">是否在登录界面上显示</param>
        /// <param name="upperRole">用户的上限角色。</param>
        /// <returns></returns>
        List<IUser> FindAll(bool logOnShowState, UserRole upperRole);
    }
}
