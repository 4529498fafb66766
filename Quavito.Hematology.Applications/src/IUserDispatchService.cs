/*
 * Exposes user management as a WCF contract; each operation mirrors a member of IUserService but
 * takes a client identifier first, so one service can answer for several connected clients.
 */
using Quavito.Hematology.CommonTypes;
using System.Collections.Generic;
using System.ServiceModel;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Name and Namespace set the contract's wire identity, so renaming the interface leaves
    /// clients working but changing these strings does not.
    /// </summary>
    [ServiceContract(Name = "UserDispatchService", Namespace = "http://quavito.labxpert.com/")]
    public interface IUserDispatchService
    {
        //增加用户
        [OperationContract]
        UserReturnType Add(string clientid, UserInfo userInfo);

        //查询所有手工添加的用户
        [OperationContract]
        IEnumerable<UserInfo> QueryAllManualAddUsers(string clientid);

        //通过ID查询单个用户
        [OperationContract]
        UserInfo Query(string clientid, string userID);

        //更新用户
        [OperationContract]
        UserReturnType Update(string clientid, UserInfo userInfo);

        //删除用户
        [OperationContract]
        UserReturnType Delete(string clientid, UserInfo userInfo);

        //判断当前用户是否具有某种类型的操作权限
        [OperationContract]
        bool Validate(string clientID, AuthCode func);

        //获取来宾用户
        [OperationContract]
        UserInfo GetGuest(string clientID);

        //更新来宾用户
        [OperationContract]
        UserReturnType UpdateGuest(string clientID, UserInfo userInfo);        
    }
}
