/*
 * Defines a LimitBase limit that passes the AuthCode type to AddFunc when the limit is initialized
 * and does nothing when the user changes.
 */
using Quavito.Hematology.Authorization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 授权码限制。
    /// </summary>
    public class AuthAccessLimit:LimitBase
    {   
        /// <summary>
        /// 用户更改时调用。（由于权限设定，此处无需实现）
        /// </summary>
        protected override void OnInnerUserInit()
        {
        }

        /// <summary>
        /// 当初始化限制时调用
        /// </summary>
        protected override void OnLimitInit()
        {
            AddFunc(typeof(AuthCode));
        }
    }
}
