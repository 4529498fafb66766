/*
 * Lists the in-process load and edit calls for the HCP model.
 */
namespace Quavito.Hematology.Applications
{
	using Quavito.Hematology.Applications;
	using Quavito.Hematology.CommonTypes;

	public interface IHCPApp
	{
		HCPModel LoadHCP();

		bool EditHCP(HCPModel hcp);
	}
}
