/*
 * Lists the in-process form of route tracing, keyed only by the sample key.
 */
namespace Quavito.Hematology.Applications
{
	using Quavito.Hematology.ServiceObservation;

	public interface IHistoryAnalyzeService
	{
		RouteDataModel SampleRouteTrace(string samplekey);
	}
}
