/*
 * Declares the scan-image lookups twice: as an internal application interface, and as a WCF
 * dispatch contract in which each operation has the same name with a client id added first. Every
 * call returns a dictionary that maps string keys to byte arrays.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Quavito.Hematology.CommonTypes;


namespace Quavito.Hematology.Applications
{
    #region Interface
    /// <summary>
    /// 样本扫描图像管理看护应用程序（接口）
    /// </summary>
    internal interface ISampleScanImageManageApp
    {
        Dictionary<string, byte[]> GetOtherFrameImages(string sampleId, string scanTestId);
        Dictionary<string, byte[]> GetWbcFrameImages(string sampleId, string scanTestId);
        Dictionary<string, byte[]> GetSelectedWbcFrameImages(string sampleId, string scanTestId);
    }
    #endregion

    #region DispatchInterface
    /// <summary>
    /// Clients bind to the Name and Namespace set here, not to the interface name, so changing
    /// either breaks existing callers.
    /// </summary>
    [ServiceContract(Name = "SampleScanImageManageDispatchService", Namespace = "http://dispatch.example/")]
    public interface ISampleScanImageManageDispatchService
    {
        [OperationContract]
        Dictionary<string, byte[]> GetWbcFrameImages(string clientid, string sampleId, string scanTestId);
        
        [OperationContract]
        Dictionary<string, byte[]> GetOtherFrameImages(string clientid, string sampleId, string scanTestId);

        [OperationContract]
        Dictionary<string, byte[]> GetSelectedWbcFrameImages(string clientid, string sampleId, string scanTestId);
    }
    #endregion 
}
