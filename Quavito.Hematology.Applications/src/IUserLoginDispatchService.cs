/*
 * WCF contract for login sessions keyed by a client identifier; it mirrors IUserLoginService and
 * exposes that interface's Status property as the GetUserStatus operation.
 */
using Quavito.Hematology.CommonTypes;
using System.ServiceModel;

namespace Quavito.Hematology.Applications
{
    [ServiceContract(Name = "UserLoginDispatchService", Namespace = "http://quavito.labxpert.com/")]
    public interface IUserLoginDispatchService
    {
        [OperationContract]
        UserReturnType AutoLogin(string clientid, string username, string signature);

        /// <summary>
        /// Login takes a LogOnType on top of the credentials, while AutoLogin takes a signature in
        /// place of a password.
        /// </summary>
        [OperationContract]
        UserReturnType Login(string clientid, string username, string password, LogOnType type);

        [OperationContract]
        UserReturnType ValidateUser(string clientid, string username, string password);

        [OperationContract]
        UserInfo GetsCurrentLoginUserInfo(string clientid);

        [OperationContract]
        UserReturnType Logout(string clientid);

        [OperationContract]
        UserStatus GetUserStatus(string clientid);
    }
}
