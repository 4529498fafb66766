using Quavito.Hematology.CommonTypes;
using System.Collections.Generic;
namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 用户服务
    /// </summary>
    public interface IUserService
    {
        /// <summary>
        /// 增加用户
        /// </summary>
        UserReturnType Add(UserInfo userInfo);

        /// <summary>
        /// 查询所有手工添加的用户
        /// </summary>
        IEnumerable<UserInfo> QueryAllManualAddUsers();

        /// <summary>
        /// 通过用户ID查询某个用户
        /// </summary>
        UserInfo Query(string userID);

        /// <summary>
        /// 更新用户信息
        /// </summary>
        UserReturnType Update(UserInfo userInfo);

        /// <summary>
        /// 删除某个用户
        /// </summary>
        UserReturnType Delete(UserInfo userInfo);

        /// <summary>
        /// 获取当前用户是否具有操作某种类型的权限
        /// </summary>
        bool Validate(AuthCode func);

        /// <summary>
        /// 获取来宾用户
        /// </summary>
        UserInfo GetGuest();

        /// <summary>
        /// 更新来宾用户
        /// </summary>
        UserReturnType UpdateGuest(UserInfo userInfo);
    }
}
