/*
 * Lists the in-process LIS operations: communication catalog and protocol list lookups, loading
 * and editing the LIS model, and two calls that return a bool.
 */
namespace Quavito.Hematology.Applications
{
	using System.Collections.Generic;
	using Quavito.Hematology.Applications;
	using Quavito.Hematology.CommonTypes;

	public interface ILisAppManager
	{
		CommunicationCatalogs GetsCommunicationCatalogs();

		List<LisProtocolDescription> GetsProtocolDictionary();

		LisModel LoadLis();

		bool EditLis(LisModel lis);

		bool SupportSerialNo();

		bool TriggerReconnect();
	}
}
