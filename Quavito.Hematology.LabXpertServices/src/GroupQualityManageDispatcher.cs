namespace Quavito.Hematology.LabXpertServices {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://labcenter.example/", ConfigurationName="Quavito.Hematology.LabXpertServices.GroupQualityManageDispatcher")]
    public interface GroupQualityManageDispatcher {
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/GroupQualityManageDispatcher/SetCurrentInstrument", ReplyAction="http://labcenter.example/GroupQualityManageDispatcher/SetCurrentInstrumentResponse")]
        bool SetCurrentInstrument(string clientid, string serial);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/GroupQualityManageDispatcher/GetLabGroups", ReplyAction="http://labcenter.example/GroupQualityManageDispatcher/GetLabGroupsResponse")]
        Quavito.Hematology.CommonTypes.GroupInfo[] GetLabGroups(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/GroupQualityManageDispatcher/GetGroupSdiStat", ReplyAction="http://labcenter.example/GroupQualityManageDispatcher/GetGroupSdiStatResponse")]
        Quavito.Hematology.Applications.GroupSdiStatModel GetGroupSdiStat(string clientid, string lotNo, string groupId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/GroupQualityManageDispatcher/PollGroupSdiStat", ReplyAction="http://labcenter.example/GroupQualityManageDispatcher/PollGroupSdiStatResponse")]
        bool PollGroupSdiStat(string clientid, string lotNo, string groupId, string oldVer);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/GroupQualityManageDispatcher/GetGroupPreciseStat", ReplyAction="http://labcenter.example/GroupQualityManageDispatcher/GetGroupPreciseStatResponse")]
        Quavito.Hematology.Applications.GroupPiStatModel GetGroupPreciseStat(string clientid, Quavito.Hematology.LabXpertServices.QCMaterialLevel level, string groupId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/GroupQualityManageDispatcher/PollGroupPiStat", ReplyAction="http://labcenter.example/GroupQualityManageDispatcher/PollGroupPiStatResponse")]
        bool PollGroupPiStat(string clientid, Quavito.Hematology.LabXpertServices.QCMaterialLevel level, string groupId, string oldVer);
    }
}
