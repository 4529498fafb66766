namespace Quavito.Hematology.LabXpertServices {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://labcenter.example/", ConfigurationName="Quavito.Hematology.LabXpertServices.HCPManagementDispatcher")]
    public interface HCPManagementDispatcher {
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/HCPManagementDispatcher/LoadHCP", ReplyAction="http://labcenter.example/HCPManagementDispatcher/LoadHCPResponse")]
        Quavito.Hematology.CommonTypes.HCPModel LoadHCP(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/HCPManagementDispatcher/EditHCP", ReplyAction="http://labcenter.example/HCPManagementDispatcher/EditHCPResponse")]
        bool EditHCP(string clientid, Quavito.Hematology.CommonTypes.HCPModel hcp);
    }
}
