/*
 * Lists in-process reading and updating of print details, each keyed by instrument type.
 */
namespace Quavito.Hematology.Applications
{
	using Quavito.Hematology.CommonTypes;

	public interface IPrintApp
	{
		PrintDetails GetPrintDetails(InstrumentType instrumentType);

		bool UpdatePrintDetails(PrintDetails printDetails, InstrumentType instrumentType);

	}
}
