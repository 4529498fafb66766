/*
 * Serves user account operations to a client by working on the user repository that the factory
 * returns for IUser. Add and Delete find users by UserName, while Update finds them by Identity.
 * Update and Delete check a user's status and change it while holding a lock on the queried user
 * object. Validate, GetGuest and UpdateGuest act only on the current login user that the base
 * class supplies.
 */
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ServiceObservation;
using System.Collections.Generic;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Applications
{
    class UserService : ServiceProviderBase, IUserService
    {
        private IUserRepository repository;

        public UserService(ClientServiceProviderContextBase srcContext)
            : base(srcContext)
        {
            // The factory is keyed by the IUser type, and the result is cast to the user
            // repository interface.
            repository = (IUserRepository)RepositoryFactory.GetRepository(typeof(IUser));
        }

        public UserReturnType Add(UserInfo userInfo)
        {
            UserReturnType ret = UserReturnType.Unknown;

            // An existing name returns Exist without creating anything.
            IUser user = repository.Query(userInfo.UserName);
            if (user != null)
            {
                ret = UserReturnType.Exist;
            }
            else
            {
                user = UserFactory.Instance.Create(userInfo);
                if (repository.Add(user))
                {
                    ret = UserReturnType.Succeed;
                }
                else
                {
                    // A failed repository add is also reported as Exist.
                    ret = UserReturnType.Exist;
                }
            }

            return ret;
        }

        public IEnumerable<UserInfo> QueryAllManualAddUsers()
        {
            IEnumerable<IUser> users = repository.QueryAllManualAddUsers();
            List<UserInfo> returnResult = new List<UserInfo>();
            foreach (IUser user in users)
            {
                // Only Admin and Normal users are returned, and all other roles are left out.
                if (user.UserInfo.Role == UserRole.Admin || user.UserInfo.Role == UserRole.Normal)
                {
                    returnResult.Add(user.UserInfo);
                }
            }

            return returnResult;
        }

        public UserInfo Query(string userID)
        {
            IUser user = repository.Query(userID);

            if (user != null)
            {
                return user.UserInfo;
            }
            else
            {
                // A null result means no user has that ID.
                return null;
            }
        }

        public UserReturnType Update(UserInfo userInfo)
        {
            UserReturnType ret = UserReturnType.Unknown;
            // The lookup is by Identity here, not by UserName as in Add and Delete.
            IUser user = repository.Query(userInfo.Identity);
            if (user != null)
            {
                string curUserName = GetsCurrentLoginUserName();
                // Update and Delete both lock the user object, so their status checks and changes
                // run one at a time whenever the repository hands back the same instance.
                lock (user)
                {
                    if (user.UserStatus == UserStatus.Deleted)
                    {
                        ret = UserReturnType.NotExist;
                    }
                    else if (user.UserStatus == UserStatus.LogOn && curUserName != user.UserInfo.UserName)
                    {
                        ret = UserReturnType.OnLine;
                    }
                    else
                    {
                        // The earlier UserInfo is kept so the in-memory user can be put back if
                        // the repository write fails. In that case ret stays Unknown.
                        UserInfo oldUserInfo = user.UserInfo;

                        user.Update(userInfo);
                        if (repository.Update(user))
                        {
                            ret = UserReturnType.Succeed;
                        }
                        else
                        {
                            user.Update(oldUserInfo);
                        }
                    }
                }
            }
            else
            {
                ret = UserReturnType.NotExist;
            }
            return ret;
        }

        public UserReturnType Delete(UserInfo userInfo)
        {
            UserReturnType ret = UserReturnType.Unknown;
            IUser user = repository.Query(userInfo.UserName);
            if (user != null)
            {
                lock (user)
                {
                    // A logged-on user cannot be deleted, and this includes the current user.
                    if (user.UserStatus == UserStatus.LogOn)
                    {
                        ret = UserReturnType.OnLine;
                    }
                    else if (user.UserStatus == UserStatus.Deleted)
                    {
                        ret = UserReturnType.NotExist;
                    }
                    else
                    {
                        // The repository entry is removed before the in-memory object. The
                        // repository result is not checked, so the call reports Succeed either
                        // way.
                        repository.Delete(user);
                        ret = UserReturnType.Succeed;
                        user.Delete();
                    }
                }
            }
            else
            {
                ret = UserReturnType.NotExist;
            }
            return ret;
        }

        public bool Validate(AuthCode func)
        {
            IUser user = null;
            bool isSuccess = false;
            try
            {
                user = GetsCurrentLoginUser();
                if (user == null)
                {
                    return false;
                }
                // This flag is set only once a user exists. The finally block therefore logs only
                // when no one is logged in or when getting the user throws, not when user.Validate
                // returns false.
                isSuccess = true;
                return user.Validate(func);
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("UserService.Validate:fail, func is {0}, user is {1}, isSuccess is {2}.", func, user, isSuccess);
                }
            }
        }

        public UserInfo GetGuest()
        {
            IUser user = GetsCurrentLoginUser();
            if (user != null && user.UserInfo.Guest == true)
            {
                return user.UserInfo;
            }
            else
            {
                return null;
            }
        }

        public UserReturnType UpdateGuest(UserInfo userInfo)
        {
            IUser guestSample = GetsCurrentLoginUser();
            // The update is allowed only when the current user is a guest and the given Identity
            // matches that user. It changes only the in-memory user; the repository is not
            // touched.
            if (userInfo == null || guestSample == null || guestSample.UserInfo.Guest == false || userInfo.Identity != guestSample.UserInfo.Identity)
            {
                return UserReturnType.Unknown;
            }

            guestSample.Update(userInfo);
            return UserReturnType.Succeed;
        }
    }
}
