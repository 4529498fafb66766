using System;


namespace Quavito.Hematology.Authorization
{
    /// <summary>
    /// 用户类必须实现的接口。
    /// </summary>
    [CLSCompliant(true)]
    public interface IUser
    {
        /// <summary>
        /// 登录用户名。
        /// </summary>
        string Identity
        {
            // ContainsUser and FetchInnerUser in LimitBase compare built-in account names
            // lowercased, so those names ignore letter case.
            get;
            set;
        }
        /// <summary>
        /// 此用户的角色。
        /// </summary>
        UserRole Role
        {
            // In LimitBase the role's integer value picks the permission column. Admin (1) reads
            // Grp1.
            get;
            set;
        }
        /// <summary>
        /// 此用户的显示名。
        /// </summary>
        string UserName
        {
            get;
            set;
        }
        /// <summary>
        /// 登录口令。
        /// </summary>
        string Password
        {
            get;
            set;

        }
        /// <summary>
        /// 签名。可用于登录使用的优盘。
        /// </summary>
        object Signature
        {
            get;
            set;
        }
        /// <summary>
        /// 备注。
        /// </summary>
        string Comments
        {
            get;
            set;
        }
        /// <summary>
        /// 可登录时是否在列表显示。
        /// </summary>
        bool LogOnShow
        {
            get;
            set;
        }
    }
}
