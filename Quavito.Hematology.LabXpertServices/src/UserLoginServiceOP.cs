/*
 * Sends login, logout and credential checks to the remote user login dispatch service, and keeps a
 * local copy of the currently logged-in user. Login, AutoLogin and Logout each fetch that user
 * again after their own call, whatever result code comes back. LoginUserInfo reads the copy under
 * a lock on this instance.
 */
using System;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
    public class UserLoginServiceOP
    {
        private ClientServiceOP clientService;

        /// <summary>
        /// Written only in RefreshCurrentLoginUserInfo and read only in LoginUserInfo, both under
        /// lock(this). It is null until the first refresh and may be null after any refresh.
        /// </summary>
        private UserInfo loginUser;

        public UserLoginServiceOP(ClientServiceOP srcClientService)
        {
            if (null == srcClientService)
            {
                throw new ArgumentNullException("srcClientService");
            }

            this.clientService = srcClientService;
        }

        public UserInfo LoginUserInfo
        {
            get
            {
                lock (this)
                {
                    return loginUser;
                }
            }
        }

        public UserReturnType AutoLogin(string username, string signature)
        {
            UserReturnType ret = clientService.ConnectionInternal.Call(CreateClient, (c) => c.AutoLogin, username, signature, UserReturnType.Unknown);
            RefreshCurrentLoginUserInfo();
            return ret;
        }

        public UserReturnType Login(string username, string password, LogOnType type)
        {
            UserReturnType ret = clientService.ConnectionInternal.Call(CreateClient, (c) => c.Login, username, password, type, UserReturnType.Unknown);
            RefreshCurrentLoginUserInfo();
            return ret;
        }

        public UserReturnType ValidateUser(string username, string password)
        {
            // Unlike Login, this does not refresh the stored user, so checking credentials leaves
            // LoginUserInfo unchanged.
            return clientService.ConnectionInternal.Call(CreateClient, (c) => c.ValidateUser, username, password, UserReturnType.Unknown);
        }

        public UserReturnType Logout()
        {
            UserReturnType ret = clientService.ConnectionInternal.Call(CreateClient, (c) => c.Logout, UserReturnType.Unknown);
            RefreshCurrentLoginUserInfo();
            return ret;
        }

        public UserStatus GetUserStatus()
        {
            // The final value given to Call here is UserStatus.LogOn, not an unknown state.
            return clientService.ConnectionInternal.Call(CreateClient, (c) => c.GetUserStatus, UserStatus.LogOn);
        }

        public void RefreshCurrentLoginUserInfo()
        {
            // The remote call runs outside the lock so a slow service does not block readers of
            // LoginUserInfo; only the assignment is guarded.
            UserInfo runtimeUser = clientService.ConnectionInternal.Call(CreateClient, (c) => c.GetsCurrentLoginUserInfo, (UserInfo)null);
            lock (this)
            {
                loginUser = runtimeUser;
            }
        }

        private static UserLoginDispatchServiceClient CreateClient()
        {
            // Same 26214400-byte receive limit and serializer behavior as the other wrappers; only
            // the service path differs.
            return (UserLoginDispatchServiceClient)
                new UserLoginDispatchServiceClient(new BasicHttpBindingExt { MaxReceivedMessageSize = 26214400L }, ConfigProvider.ReadConfig<ServiceClientConfig>().CreateEndPoint("http://{0}:{1}/LabxpertServices/UserLoginDispatchService")).
                    AddBehavior(DataContractSerializerServiceOptBehavior.Instance);
        }
    }
}
