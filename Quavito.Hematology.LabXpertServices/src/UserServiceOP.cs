/*
 * Relays user account management to the remote user dispatch service: adding, querying, updating
 * and deleting users, the guest account, and permission checks by AuthCode. Each method is a
 * single ConnectionInternal.Call with the static CreateClient factory, an operation selector, its
 * arguments and a final value of the result type. The class keeps no state besides the shared
 * ClientServiceOP.
 */
using System;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
    public class UserServiceOP
    {
        private ClientServiceOP clientService;

        public UserServiceOP(ClientServiceOP srcClientService)
        {
            if (null == srcClientService)
            {
                throw new ArgumentNullException("srcClientService");
            }

            this.clientService = srcClientService;
        }

        public UserReturnType Add(UserInfo userInfo)
        {
            // Add, Update, Delete and UpdateGuest return the UserReturnType as it comes, so
            // callers must inspect it themselves. UserReturnType.Unknown is the last argument
            // handed to Call.
            return clientService.ConnectionInternal.Call(CreateClient, (c) => c.Add, userInfo, UserReturnType.Unknown);
        }

        public UserInfo[] QueryAllManualAddUsers()
        {
            return clientService.ConnectionInternal.Call(CreateClient, (c) => c.QueryAllManualAddUsers, (UserInfo[])null);
        }

        public UserInfo Query(string userID)
        {
            return clientService.ConnectionInternal.Call(CreateClient, (c) => c.Query, userID, (UserInfo)null);
        }

        public UserReturnType Update(UserInfo userInfo)
        {
            return clientService.ConnectionInternal.Call(CreateClient, (c) => c.Update, userInfo, UserReturnType.Unknown);
        }

        public UserReturnType Delete(UserInfo userInfo)
        {
            return clientService.ConnectionInternal.Call(CreateClient, (c) => c.Delete, userInfo, UserReturnType.Unknown);
        }

        public bool Validate(AuthCode func)
        {
            return clientService.ConnectionInternal.Call(CreateClient, (c) => c.Validate, func, false);
        }

        public UserInfo GetGuest()
        {
            return clientService.ConnectionInternal.Call(CreateClient, (c) => c.GetGuest, (UserInfo)null);
        }

        public UserReturnType UpdateGuest(UserInfo userInfo)
        {
            return clientService.ConnectionInternal.Call(CreateClient, (c) => c.UpdateGuest, userInfo, UserReturnType.Unknown);
        }

        private static UserDispatchServiceClient CreateClient()
        {
            // Same 25 MiB receive limit and endpoint construction as the other service wrappers,
            // differing only in the service path.
            return (UserDispatchServiceClient)
                new UserDispatchServiceClient(new BasicHttpBindingExt { MaxReceivedMessageSize = 26214400L }, ConfigProvider.ReadConfig<ServiceClientConfig>().CreateEndPoint("http://{0}:{1}/LabxpertServices/UserDispatchService")).
                    AddBehavior(DataContractSerializerServiceOptBehavior.Instance);
        }
    }
}
