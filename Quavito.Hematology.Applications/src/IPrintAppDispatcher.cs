/*
 * Exposes print details over WCF, with each call taking a client id before the arguments of
 * IPrintApp.
 */
namespace Quavito.Hematology.Applications
{
	using System.ServiceModel;
	using Quavito.Hematology.CommonTypes;

	[ServiceContract(Namespace = "http://labcenter.example/", Name = "PrintAppDispatcher")]
	public interface IPrintAppDispatcher
	{
		[OperationContract]
		PrintDetails GetPrintDetails(string clientid, InstrumentType instrumentType);

		[OperationContract]
		bool UpdatePrintDetails(string clientid, PrintDetails printDetails, InstrumentType instrumentType);
	}
}
