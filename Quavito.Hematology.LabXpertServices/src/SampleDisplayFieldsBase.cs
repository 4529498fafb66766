using System.Runtime.Serialization;

namespace Quavito.Hematology.LabXpertServices
{
	[KnownType(typeof(SampleDisplayFields))]
	[KnownType(typeof(TableDisplayFields))]
	public partial class SampleDisplayFieldsBase
	{
	}
}
