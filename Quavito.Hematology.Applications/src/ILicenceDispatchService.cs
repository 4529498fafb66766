/*
 * Exposes licence update and lookup over WCF, with no client id on any operation. UpdateLicence
 * receives a path string, not file content.
 */
namespace Quavito.Hematology.Applications
{
	using System.ServiceModel;

	[ServiceContract(Namespace = "http://labcenter.example/",Name = "LicenceDispatchService")]
	public interface ILicenceDispatchService
	{
		[OperationContract]
		bool UpdateLicence(string licencePath);

		[OperationContract]
		Licence GetLicence();

		[OperationContract]
		string GetLicenceFileExtension();
	}
}
