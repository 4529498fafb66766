namespace Quavito.Hematology.CommonType
{
    using Quavito.Hematology.Authorization;

    public class AuthAccessLimit : LimitBase
    {
        /// <summary>
        /// The built-in service account has the Admin role.
        /// </summary>
        protected override void OnInnerUserInit()
        {
            base.AddUser("service", "<service-password-placeholder>", UserRole.Admin);
        }
    }
}
