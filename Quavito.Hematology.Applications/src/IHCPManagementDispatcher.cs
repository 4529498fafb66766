/*
 * Exposes the HCP load and edit calls over WCF, each with a client id added before the arguments
 * of IHCPApp.
 */
namespace Quavito.Hematology.Applications
{
	using System.ServiceModel;
	using Quavito.Hematology.Applications;
	using Quavito.Hematology.CommonTypes;

	[ServiceContract(Namespace = "http://labcenter.example/", Name = "HCPManagementDispatcher")]
	public interface IHCPManagementDispatcher
	{
		[OperationContract]
		HCPModel LoadHCP(string clientid);

		[OperationContract]
		bool EditHCP(string clientid, HCPModel hcp);
	}
}
