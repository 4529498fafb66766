using Quavito.Hematology.CommonTypes;
namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// It has the same operations as IUserLoginDispatchService without the client id.
    /// </summary>
    public interface IUserLoginService
    {
        /// <summary>
        /// 获取当前用户登录状态
        /// </summary>
        UserStatus Status
        {
            // The status is a read-only property, so callers cannot set it directly.
            get;
        }

        /// <summary>
        /// 自动登录
        /// </summary>
        UserReturnType AutoLogin(string username, string signature);

        /// <summary>
        /// 用户登录,有别于ValidateUser，登录后用户权限会设定
        /// </summary>
        UserReturnType Login(string username, string password, LogOnType type);

        /// <summary>
        /// 用户密码验证
        /// </summary>
        UserReturnType ValidateUser(string username, string password);

        /// <summary>
        /// 用户登录信息
        /// </summary>
        UserInfo GetsCurrentLoginUserInfo();

        /// <summary>
        /// 注销
        /// </summary>
        UserReturnType Logout();
    }
}
