namespace Quavito.Hematology.LabXpertServices
{
    using System.Diagnostics;
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    using Quavito.Hematology.CommonTypes;
    
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UserLoginDispatchServiceClient : System.ServiceModel.ClientBase<UserLoginDispatchService>, UserLoginDispatchService
    {
        
        public UserLoginDispatchServiceClient()
        {
        }
        
        public UserLoginDispatchServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public UserLoginDispatchServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public UserLoginDispatchServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public UserLoginDispatchServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        public LabXpertServices.UserReturnType AutoLogin(string clientid, string username, string signature)
        {
            return base.Channel.AutoLogin(clientid, username, signature);
        }

        public UserReturnType Login(string clientid, string username, string password, LogOnType type  )
        {
            return base.Channel.Login(clientid, username, password, type);
        }

        public UserReturnType ValidateUser(string clientid, string username, string password)
        {
            return base.Channel.ValidateUser(clientid, username, password);
        }
        
        public UserInfo GetsCurrentLoginUserInfo(string clientid)
        {
            return base.Channel.GetsCurrentLoginUserInfo(clientid);
        }
        
        public UserReturnType Logout(string clientid)
        {
            return base.Channel.Logout(clientid);
        }

        public LabXpertServices.UserStatus GetUserStatus(string clientid)
        {
            return base.Channel.GetUserStatus(clientid);
        }
    }
}
