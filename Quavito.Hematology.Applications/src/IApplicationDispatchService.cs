/*
 * Exposes over WCF three parameterless queries, returning AppStatus, a string array and
 * RAID1Status, none of which takes a client id.
 */
namespace Quavito.Hematology.Applications
{
	using System.ServiceModel;
	[ServiceContract(Namespace = "http://labcenter.example/",Name = "ApplicationDispatchService")]
	public interface IApplicationDispatchService
	{
		[OperationContract]
		AppStatus GetAppStatus();
		
		[OperationContract]
		string[] GetAutoFixDamagedDataBases();

		[OperationContract]
		RAID1Status GetRAID1Status();
	}
}
