namespace Quavito.Hematology.LabXpertServices {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://labcenter.example/", ConfigurationName="Quavito.Hematology.LabXpertServices.FileTransferServiceDispatcher")]
    public interface FileTransferServiceDispatcher {
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/FileTransferServiceDispatcher/UploadFile", ReplyAction="http://labcenter.example/FileTransferServiceDispatcher/UploadFileResponse")]
        Quavito.Hematology.LabXpertServices.FileTransferResult UploadFile(Quavito.Hematology.LabXpertServices.FileData request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/FileTransferServiceDispatcher/DownLoadFile", ReplyAction="http://labcenter.example/FileTransferServiceDispatcher/DownLoadFileResponse")]
        System.IO.Stream DownLoadFile(string clientID, string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/FileTransferServiceDispatcher/DownClient", ReplyAction="http://labcenter.example/FileTransferServiceDispatcher/DownClientResponse")]
        System.IO.Stream DownClient();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/FileTransferServiceDispatcher/DownPrintTemplate", ReplyAction="http://labcenter.example/FileTransferServiceDispatcher/DownPrintTemplateResponse")]
        System.IO.Stream DownPrintTemplate(string clientid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/FileTransferServiceDispatcher/DownLoadLogoFile", ReplyAction="http://labcenter.example/FileTransferServiceDispatcher/DownLoadLogoFileResponse")]
        System.IO.Stream DownLoadLogoFile(string clientid, string fileName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://labcenter.example/FileTransferServiceDispatcher/UploadLogoFile", ReplyAction="http://labcenter.example/FileTransferServiceDispatcher/UploadLogoFileResponse")]
        Quavito.Hematology.LabXpertServices.FileTransferResult UploadLogoFile(Quavito.Hematology.LabXpertServices.FileData request);
    }
}
