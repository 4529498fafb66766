/*
 * Exposes sample route tracing over WCF; the first argument, named id rather than clientid, comes
 * before the sample key.
 */
namespace Quavito.Hematology.Applications
{
	using System.ServiceModel;
	using Quavito.Hematology.ServiceObservation;

	[ServiceContract(Namespace = "http://labcenter.example/",Name = "HistoryAnalyzeDispatchService")]
	public interface IHistoryAnalyzeDispatchService
	{
		[OperationContract]
		RouteDataModel SampleRouteTrace(string id,string samplekey);
	}
}
