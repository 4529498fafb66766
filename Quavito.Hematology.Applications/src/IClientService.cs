/*
 * Declares the WCF contract for adding and looking after clients. The four operations that take a
 * clientVersion carry no client id. KeepAlive, RemoveClient, CheckDiskSpace and
 * QueryAnalyzerProtocolCfgInfo are keyed by clientId.
 */
namespace Quavito.Hematology.Applications
{
	using System.ServiceModel;

	[ServiceContract(Namespace = "http://labcenter.example/", Name = "ClientService")]
	public interface IClientService
	{
		[OperationContract]
		ClientOperateResult ValidateClientVersion(string clientVersion);
		
		[OperationContract]
        VersionCompareResult CompareClientVersion(string clientVersion);

		[OperationContract]
        AddClientResult AddClient(string clientVersion);

        /// <summary>
        /// Has the same signature as AddClient, so only the operation name tells the two apart.
        /// </summary>
        [OperationContract]
        AddClientResult AddIosClient(string clientVersion);

        [OperationContract]
		ClientOperateResult KeepAlive(string clientId);
		
		[OperationContract]
		ClientOperateResult RemoveClient(string clientId);
        
        [OperationContract]
        DiskForDBFreeSpaceResult CheckDiskSpace(string clientId);

        [OperationContract]
        AnalyzerProtocolCfgInfo QueryAnalyzerProtocolCfgInfo(string clientId);
	}
}
