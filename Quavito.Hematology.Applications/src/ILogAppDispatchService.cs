/*
 * Declares the WCF log contract, with a client id first on each call. Its record operation carries
 * no log type, unlike RecordUserLog in ILogApp, so remote callers cannot choose one.
 */
namespace Quavito.Hematology.Applications
{
	using System;
	using System.Collections.Generic;
	using System.ServiceModel;
	using Quavito.Hematology.Applications;
	using Quavito.Hematology.CommonTypes;

	[ServiceContract(Namespace = "http://labcenter.example/", Name = "LogAppDispatchService")]
	public interface ILogAppDispatchService
	{
		[OperationContract]
		Dictionary<long, int> QueryIndex(String clientId, DateTime start, DateTime end);

		[OperationContract]
		UserLogInfo QueryData(string clientId, long id);

		[OperationContract]
		bool RecordUserOtherLog(string clientid, string summary, string details);
	}
}
