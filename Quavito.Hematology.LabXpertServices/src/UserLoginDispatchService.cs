namespace Quavito.Hematology.LabXpertServices
{
    #region Data Modle

    using System.Runtime.Serialization;
    using System;
    using System.ServiceModel;
    using Quavito.Hematology.CommonTypes;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserStatus", Namespace="http://labxpert.example/")]
    public enum UserStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LogOn = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LogOff = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deleted = 2,
    }
    #endregion

    #region Service Model
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://quavito.labxpert.com/", ConfigurationName="Quavito.Hematology.LabXpertServices.UserLoginDispatchService")]
    public interface UserLoginDispatchService
    {

        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/UserLoginDispatchService/AutoLogin", ReplyAction="http://quavito.labxpert.com/UserLoginDispatchService/AutoLoginResponse")]
        UserReturnType AutoLogin(string clientid, string username,string signature);
       

        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/UserLoginDispatchService/Login", ReplyAction="http://quavito.labxpert.com/UserLoginDispatchService/LoginResponse")]
        UserReturnType Login(string clientid, string username, string password, LogOnType type);

        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/UserLoginDispatchService/ValidateUser", ReplyAction="http://quavito.labxpert.com/UserLoginDispatchService/ValidateUserResponse")]
        UserReturnType ValidateUser(string clientid, string username, string password);

        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/UserLoginDispatchService/GetsCurrentLoginUserInfo", ReplyAction="http://quavito.labxpert.com/UserLoginDispatchService/GetsCurrentLoginUserInfoResponse")]
        UserInfo GetsCurrentLoginUserInfo(string clientid);

        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/UserLoginDispatchService/Logout", ReplyAction="http://quavito.labxpert.com/UserLoginDispatchService/LogoutResponse")]
        UserReturnType Logout(string clientid);

        [System.ServiceModel.OperationContractAttribute(Action="http://quavito.labxpert.com/UserLoginDispatchService/GetUserStatus", ReplyAction="http://quavito.labxpert.com/UserLoginDispatchService/GetUserStatusResponse")]
        UserStatus GetUserStatus(string clientid);
    }
    #endregion
}
