/*
 * Declares the WCF form of ILisAppManager, with each operation taking a client id before the app
 * method's arguments.
 */
namespace Quavito.Hematology.Applications
{
	using System;
	using System.Collections.Generic;
	using System.ServiceModel;
	using Quavito.Hematology.Applications;
	using Quavito.Hematology.CommonTypes;

	/// <summary>
	/// String and string name the same type, so all the clientid parameters share one wire type
	/// despite the mixed spelling.
	/// </summary>
	[ServiceContract(Namespace = "http://labcenter.example/", Name = "LisAppManagerDispatchService")]
	public interface ILisAppManagerDispatchService
	{
		[OperationContract]
		CommunicationCatalogs GetsCommunicationCatalogs(String clientid);

		[OperationContract]
		List<LisProtocolDescription> GetsProtocolDictionary(String clientid);

		[OperationContract]
		LisModel LoadLis(String clientid);

		[OperationContract]
		bool EditLis(String clientid, LisModel lis);

		[OperationContract]
		bool SupportSerialNo(string clientid);

		[OperationContract]
		bool TriggerReconnect(string clientid);
	}
}
