namespace Quavito.Hematology.LabXpertServices
{
    using System.Diagnostics;
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    using Quavito.Hematology.CommonTypes;
    
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UserDispatchServiceClient : System.ServiceModel.ClientBase<UserDispatchService>, UserDispatchService
    {
        public UserDispatchServiceClient()
        {
        }
        
        public UserDispatchServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public UserDispatchServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public UserDispatchServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public UserDispatchServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        public UserReturnType Add(string clientid, UserInfo userInfo)
        {
            return base.Channel.Add(clientid, userInfo);
        }
        
        public UserInfo[] QueryAllManualAddUsers(string clientid)
        {
            return base.Channel.QueryAllManualAddUsers(clientid);
        }
        
        public UserInfo Query(string clientid, string userID)
        {
            return base.Channel.Query(clientid, userID);
        }
        
        public UserReturnType Update(string clientid, UserInfo userInfo)
        {
            return base.Channel.Update(clientid, userInfo);
        }
        
        public UserReturnType Delete(string clientid, UserInfo userInfo)
        {
            return base.Channel.Delete(clientid, userInfo);
        }
        
        public bool Validate(string clientID, AuthCode func)
        {
            return base.Channel.Validate(clientID, func);
        }
        
        public UserInfo GetGuest(string clientID)
        {
            return base.Channel.GetGuest(clientID);
        }
        
        public UserReturnType UpdateGuest(string clientID, UserInfo userInfo)
        {
            return base.Channel.UpdateGuest(clientID, userInfo);
        }
   }
}
