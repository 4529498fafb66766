/*
 * Builds users through one shared instance. A null or empty identity is replaced by a new GUID
 * string written back into the caller's profile, then a User is made with that identity and filled
 * by Update.
 */
namespace Quavito.Hematology.CoreDomains
{
    using Quavito.Hematology.CommonTypes;

    public class UserFactory : IUserFactory
    {
        #region static method
        private static UserFactory instance = new UserFactory();

        public static UserFactory Instance
        {
            get { return instance; }
        }
        #endregion

        #region Public methods
        public IUser Create(UserInfo userInfo)
        {
            // userInfo must not be null, since reading Identity on null throws
            // NullReferenceException before any user is made.
            if (string.IsNullOrEmpty(userInfo.Identity))
            {
                userInfo.Identity = GuidCreator.NewGuid().ToString();
            }

            var user = new User(userInfo.Identity);
            user.Update(userInfo);
            return user;
        }
        #endregion
    }
}
